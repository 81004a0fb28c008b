using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's hub: coins and hints, the sound settings, the darkening mask, and the panels and
/// managers the scripts reach through Instance.
/// </summary>
public class GameFacade : MonoBehaviour
{
    public static GameFacade Instance;
    public int coinNum;
    public int hintNum;
    public bool isNormalOff;    //音效关闭
    public bool isMusicOff;     //音乐关闭
    public bool isOpenRewardImg;
    public MainPanel mainPanel;
    public ShopPanel shopPanel;
    public PassPanel passPanel;
    public PlayPanel playPanel;
    public ChlgPlayPanel chlgPlayPanel;
    public AdsManager adsMng;
    public AudioSource normalAudio;
    public AudioSource musicAudio;
    public Image darkMask;

    public LevelManager LevelMng
    {
        get { return GetComponent<LevelManager>(); }
    }

    private void Awake()
    {
        Instance = this;
        // "CoinNum" is also the key CoinData writes; "HINT" is the one RedeemGift writes.
        coinNum = PlayerPrefs.GetInt("CoinNum");
        hintNum = PlayerPrefs.GetInt("HINT");
        isNormalOff = PlayerPrefs.GetInt("NormalOff") == 1;
        isMusicOff = PlayerPrefs.GetInt("MusicOff") == 1;
        normalAudio.mute = isNormalOff;
        musicAudio.mute = isMusicOff;

        // A new day opens the check-in and the online-time rewards again and restarts the online time.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("LastLoginDate") != today)
        {
            PlayerPrefs.SetString("LastLoginDate", today);
            PlayerPrefs.SetFloat("GameTimerData", 0);
            foreach (string key in new[] { "DailyPanel", "DailyTimer3", "DailyTimer7", "DailyTimer15", "DailyTimer25" })
            {
                TimeManager.Instance.SetTimerState(key, "true");
            }
        }
    }

    private void Start()
    {
        musicAudio.Play();
        UIManager.Instance.PushPanel(UIPanelType.MainPanel);
    }

    public void UpdateCoins(int num)
    {
        coinNum = num;
        mainPanel.UpdateCoins(num);
    }

    public void SaveCoinData()
    {
        PlayerPrefs.SetInt("CoinNum", coinNum);
        PlayerPrefs.Save();
    }

    public void NormalAudioCtrl(bool isOff)
    {
        normalAudio.mute = isOff;
        PlayerPrefs.SetInt("NormalOff", isOff ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void MusicAudioCtrl(bool isOff)
    {
        musicAudio.mute = isOff;
        PlayerPrefs.SetInt("MusicOff", isOff ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void PlayNorAudioByName(string path)
    {
        if (!isNormalOff)
        {
            normalAudio.PlayOneShot(Resources.Load<AudioClip>(path));
        }
    }

    /// <summary>
    /// Fades the mask in over 0.25 s and out again; a panel given here is pushed while the screen is dark.
    /// </summary>
    public void ScreenDarken(UIPanelType? type = null)
    {
        darkMask.gameObject.SetActive(true);
        darkMask.color = new Color(0, 0, 0, 0);
        darkMask.DOFade(1, 0.25f).OnComplete(() =>
        {
            if (type != null)
            {
                UIManager.Instance.PushPanel(type.Value);
            }
            darkMask.DOFade(0, 0.25f).OnComplete(() => darkMask.gameObject.SetActive(false));
        });
    }

    public void SpriteDarken(UIPanelType type)
    {
        ScreenDarken(type);
    }
}
