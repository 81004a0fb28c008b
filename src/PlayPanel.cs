/// <summary>
/// The level screen; its sound and music icons follow the settings.
/// </summary>
public class PlayPanel : BasePanel
{
    private void OnEnable()
    {
        UpdateAudioActive();
    }

    public void UpdateAudioActive()
    {
        GameFacade gameFcd = GameFacade.Instance;
        transform.Find("AudioBtn/OnImg").gameObject.SetActive(!gameFcd.isNormalOff);
        transform.Find("AudioBtn/OffImg").gameObject.SetActive(gameFcd.isNormalOff);
        transform.Find("MusicBtn/OnImg").gameObject.SetActive(!gameFcd.isMusicOff);
        transform.Find("MusicBtn/OffImg").gameObject.SetActive(gameFcd.isMusicOff);
    }
}
