using System.Collections.Generic;

public enum UIPanelType
{
    MainPanel,
    ShopPanel,
    ChapterPanel,
    PlayPanel,
    ChlgPlayPanel,
}

/// <summary>
/// A stack of panels: the top one is shown, the ones below are paused. A panel is found under the
/// scene's Canvas by its type's name.
/// </summary>
public class UIManager
{
    private static UIManager instance;
    private Stack<BasePanel> panelStack = new Stack<BasePanel>();

    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }

    public void PushPanel(UIPanelType type)
    {
        // Panels of a scene that has been unloaded are gone; the new scene starts its own stack.
        if (panelStack.Count > 0 && panelStack.Peek() == null)
        {
            panelStack.Clear();
        }
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnPause();
        }
        BasePanel panel = GameFacade.Instance.mainPanel.transform.parent.Find(type.ToString()).GetComponent<BasePanel>();
        panelStack.Push(panel);
        panel.OnEnter();
    }

    public void PopPanel()
    {
        if (panelStack.Count == 0)
        {
            return;
        }
        panelStack.Pop().OnExit();
        if (panelStack.Count > 0)
        {
            panelStack.Peek().OnResume();
        }
    }
}
