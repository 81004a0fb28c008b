using UnityEngine;

/// <summary>
/// The reward panel shown before a mode when ads are on; its button goes on into the mode that
/// MainPanel.EnterGameMode names.
/// </summary>
public class GetCoinPanel : MonoBehaviour
{
    public static GetCoinPanel Instance;
    public GameObject panel;

    protected virtual void Awake()
    {
        Instance = this;
    }

    public void ShowGetCoinPanel()
    {
        panel.SetActive(true);
    }

    public void GoOnBtnClick()
    {
        panel.SetActive(false);
        MainPanel mainPanel = GameFacade.Instance.mainPanel;
        switch (mainPanel.EnterGameMode)
        {
            case MainPanel.GameModeEnum.WakeUpMode:
                mainPanel.PlayBtnClick(false);
                break;
            case MainPanel.GameModeEnum.ChallageMode:
                mainPanel.ChallengeBtnClick(false);
                break;
            case MainPanel.GameModeEnum.HappyMode:
                mainPanel.HappyGlassModeBtnClick(false);
                break;
        }
    }
}
