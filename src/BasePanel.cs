using UnityEngine;

/// <summary>
/// A panel of the UIManager stack: shown on enter and resume, hidden on pause and exit.
/// </summary>
public class BasePanel : MonoBehaviour
{
    public virtual void OnEnter()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnPause()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnResume()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnExit()
    {
        gameObject.SetActive(false);
    }
}
