/*
 * Runs the game's main menu panel. Awake finds the child widgets by fixed paths, hooks each button
 * to a handler, and restores the free-coin cooldown and the challenge unlock from PlayerPrefs.
 * OnEnable re-syncs the cooldown label and audio icons. Update counts the cooldown down each frame
 * and shakes the daily button from time to time. The base-panel lifecycle overrides show or hide
 * the GameObject. Mode buttons record EnterGameMode, then either open a reward panel or start a
 * level after a short tween delay, and code redemption and rewarded videos add coins through
 * coroutines that animate and save the new total.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainPanel : BasePanel
{
    /// <summary>
    /// Backing field for UIMng. It is filled from UIManager.Instance the first time the getter sees
    /// it null, and later reads reuse that reference.
    /// </summary>
    private UIManager uiManager;
    public UIManager UIMng
    {
        get
        {
            if (uiManager == null)
            {
                uiManager = UIManager.Instance;
            }
            return uiManager;
        }
    }
    /// <summary>
    /// Backing field for GameFCD, which the handlers below use for audio, coins, ads and the other
    /// panels. It is filled lazily from GameFacade.Instance in the same way as UIMng.
    /// </summary>
    private GameFacade gameFcd;
    public GameFacade GameFCD
    {
        get
        {
            if (gameFcd == null)
            {
                gameFcd = GameFacade.Instance;
            }
            return gameFcd;
        }
    }

    /// <summary>
    /// Filled on first access from GameFacade.Instance.LevelMng, not through the cached GameFCD.
    /// </summary>
    private LevelManager levelMng;
    public LevelManager LevelMng
    {
        get
        {
            if (levelMng == null)
            {
                levelMng = GameFacade.Instance.LevelMng;
            }
            return levelMng;
        }
    }

    //把判断的值，保存到本地，防止下次加载游戏消失
    public static bool HappyModeEnter_First
    {
        // Each flag is stored as the text bool.ToString produces ("True" or "False") and read back
        // with bool.Parse. A missing key returns bool.FalseString, so the flag starts false, but
        // any other stored text would make bool.Parse throw.
        get { return bool.Parse(PlayerPrefs.GetString("HappyModeEnter_First", bool.FalseString)); }
        set { PlayerPrefs.SetString("HappyModeEnter_First", value.ToString()); }
    }
    public static bool ChallengeModeEnter_First
    {
        get { return bool.Parse(PlayerPrefs.GetString("ChallengeModeEnter_First", bool.FalseString)); }
        set { PlayerPrefs.SetString("ChallengeModeEnter_First", value.ToString()); }
    }
    public static bool NormalModeEnter_First
    {
        get { return bool.Parse(PlayerPrefs.GetString("NormalModeEnter_First", bool.FalseString)); }
        set { PlayerPrefs.SetString("NormalModeEnter_First", value.ToString()); }
    }
    public static bool MainPanelEnter_First
    {
        // Set to true in OnEnable after the first-visit event is sent, so that event goes out once
        // per saved preferences rather than once per session.
        get
        {
            return bool.Parse(PlayerPrefs.GetString("MainPanelEnter_First", bool.FalseString));
        }
        set
        {
            PlayerPrefs.SetString("MainPanelEnter_First", value.ToString());
        }
    }

    public MainPanel() { }
    #region*****UI
    private Button settingBtn, shopBtn, noAdBtn, giftBtn, redeemBtn;
    /// <summary>
    /// Recorded by each mode button before it branches, so the value names the last mode the player
    /// picked.
    /// </summary>
    public enum GameModeEnum
    {
        NoEnterGameMode,
        WakeUpMode,     //唤醒模式
        HappyMode,      //开心模式
        ChallageMode,   //挑战模式
    }
    /// <summary>
    /// Overwritten at the start of HappyGlassModeBtnClick, PlayBtnClick and ChallengeBtnClick, even
    /// when they then open a reward panel instead of starting play.
    /// </summary>
    public GameModeEnum EnterGameMode = GameModeEnum.ChallageMode;   //进入的游戏模式，判断哪个模式
    public Text coinTxt;
    private Text giftTimerTxt;
    [HideInInspector]
    public bool isTimer = false;
    [HideInInspector]
    public float hasTime;
    [HideInInspector]
    public DateTime targetCoinDateTime;
    private int tempMinute, tempSecond;
    private Button playBtn, challengeBtn, ChapterBtn, AchievementBtn, DailyBtn, HappyGlassModeBtn;
    private Image challengeImg, freeCoinIma;
    private Text challengeTxt;
    private Image challengeRedPoint;
    /// <summary>
    /// Loaded from the "IsOpenChallenge" key in Awake. Any value above 0 makes Awake and OnEnter
    /// activate the challenge button.
    /// </summary>
    public int isOpenChallenge = 0; //是否开启挑战模式，0未开启；1开启
    private Transform settingPanel;
    private Button audioBtn, musicBtn, settingPanelBackBtn;
    private Transform redeemPanel, redeemWindow, redeemGetWindow;
    private Image redeemTip;
    private InputField redeemInput;
    private Button redeemComitBtn, redeemCloseBtn, redeemSureBtn;
    /// <summary>
    /// Every lookup uses a fixed child path. If a child is renamed or moved, Find returns null and
    /// the chained GetComponent call throws, so the prefab hierarchy must match these strings.
    /// </summary>
    private void Awake()
    {
        settingPanel = transform.Find("SettingPanel");
        redeemPanel = transform.Find("RedeemPanel");
        redeemWindow = transform.Find("RedeemPanel/Panel1");
        redeemGetWindow = transform.Find("RedeemPanel/Panel2");
        settingBtn = transform.Find("Bottom/SettingBtn").GetComponent<Button>();
        shopBtn = transform.Find("Bottom/SkinBtn").GetComponent<Button>();
        noAdBtn = transform.Find("Top/NoAdbtn").GetComponent<Button>();
        giftBtn = transform.Find("Top/GiftBtn").GetComponent<Button>();
        redeemBtn = transform.Find("Bottom/RedeemBtn").GetComponent<Button>();
        playBtn = transform.Find("PlayBtn").GetComponent<Button>();
        ChapterBtn = transform.Find("SelectLevel").GetComponent<Button>();
        challengeBtn = transform.Find("ChallengeBtn").GetComponent<Button>();
        audioBtn = transform.Find("SettingPanel/AudioBtn").GetComponent<Button>();
        musicBtn = transform.Find("SettingPanel/MusicBtn").GetComponent<Button>();
        AchievementBtn = transform.Find("Bottom/AchievementBtn").GetComponent<Button>();
        DailyBtn = transform.Find("Bottom/DailyBtn").GetComponent<Button>();
        settingPanelBackBtn = transform.Find("SettingPanel/BackBtn").GetComponent<Button>();
        HappyGlassModeBtn = transform.Find("HappyGlassModeBtn").GetComponent<Button>();
        challengeImg = transform.Find("ChallengeBtn/Type").GetComponent<Image>();
        challengeTxt = transform.Find("ChallengeBtn/Type/Text").GetComponent<Text>();
        challengeRedPoint = transform.Find("ChallengeBtn/Redpoint").GetComponent<Image>();
        freeCoinIma = giftBtn.transform.Find("Image").GetComponent<Image>();
        redeemTip = transform.Find("RedeemPanel/Tip").GetComponent<Image>();
        redeemInput = transform.Find("RedeemPanel/Panel1/InputField").GetComponent<InputField>();
        redeemComitBtn = transform.Find("RedeemPanel/Panel1/SubmitBtn").GetComponent<Button>();
        redeemCloseBtn = transform.Find("RedeemPanel/Panel1/CloseBtn").GetComponent<Button>();
        redeemSureBtn = transform.Find("RedeemPanel/Panel2/SureBtn").GetComponent<Button>();

        redeemComitBtn.onClick.AddListener(RedeemComitBtnClick);
        redeemCloseBtn.onClick.AddListener(RedeemCloseBtnClick);
        redeemSureBtn.onClick.AddListener(RedeemSureBtnClick);


        coinTxt = transform.Find("Top/CoinTxt").GetComponent<Text>();
        giftTimerTxt = transform.Find("Top/GiftBtn/timer").GetComponent<Text>();

        settingBtn.onClick.AddListener(SettingBtnClick);
        shopBtn.onClick.AddListener(ShopBtnClick);
        noAdBtn.onClick.AddListener(NoAdBtnClick);
        giftBtn.onClick.AddListener(GiftBtnClick);
        redeemBtn.onClick.AddListener(RedeemBtnClick);
        // The three mode buttons pass the result of TJCfgHelp.TJCfgCanShowAD() as the handler's
        // reward-panel flag. When it returns true, the handler opens a reward panel instead of
        // starting play.
        playBtn.onClick.AddListener(() => { PlayBtnClick(TJCfgHelp.TJCfgCanShowAD());
            TGAnalyzeEventHelp.AnalyzeEvent("kickJX");
        });
        ChapterBtn.onClick.AddListener(ChapterBtnClick);
        challengeBtn.onClick.AddListener(() => { ChallengeBtnClick(TJCfgHelp.TJCfgCanShowAD());
            TGAnalyzeEventHelp.AnalyzeEvent("kickTZ");
        });
        audioBtn.onClick.AddListener(AudioBtnClick);
        musicBtn.onClick.AddListener(MusicBtnClick);
        settingPanelBackBtn.onClick.AddListener(SettingBackBtnClick);
        AchievementBtn.onClick.AddListener(AchievementBtnClick);
        DailyBtn.onClick.AddListener(DailyBtnClick);
        HappyGlassModeBtn.onClick.AddListener(() => { HappyGlassModeBtnClick(TJCfgHelp.TJCfgCanShowAD());
            TGAnalyzeEventHelp.AnalyzeEvent("kickKX");
        });

        //获取赠送金币的数据
        if (PlayerPrefs.HasKey("FreeCoinTime"))
        {
            // Reads the six-part "year-month-day-hour-minute-second" text written by
            // VideoBtnCallBackIncent, using indexes 0 to 5 in that order. Fewer than six parts, or
            // a non-numeric part, throws here.
            string[] datetimeArray = PlayerPrefs.GetString("FreeCoinTime").Split('-');   //格式
            targetCoinDateTime = new DateTime(int.Parse(datetimeArray[0]), int.Parse(datetimeArray[1]), int.Parse(datetimeArray[2]), int.Parse(datetimeArray[3]), int.Parse(datetimeArray[4]), int.Parse(datetimeArray[5]));
        }

        //是否开启挑战模式
        if (PlayerPrefs.HasKey("IsOpenChallenge"))
        {
            // A value of 0 or less leaves the challenge button in whatever active state the prefab
            // gave it.
            isOpenChallenge = PlayerPrefs.GetInt("IsOpenChallenge");
            if (isOpenChallenge > 0)
            {
                challengeBtn.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    /// <summary>
    /// Runs on each activation, including the SetActive(true) calls in OnEnter and OnResume, so the
    /// cooldown label and audio icons are rebuilt from stored state every time the panel reappears.
    /// </summary>
    private void OnEnable()
    {
        //获取赠送金币的数据
        FreeCoinTimer();
        //******* 唤醒模式Audio设置

        UpdateAudioActive();
        //打点统计
        if (!MainPanelEnter_First)
        {
            AdsManager.Event("MainPanelEnter_First",string.Empty,string.Empty);
            Debug.Log("第一次进入主界面");
            MainPanelEnter_First = true;
        }
        // This plain enter event fires on every enable, while the first-enter event above fires
        // only once.
        AdsManager.Event("MainPanelEnter", string.Empty, string.Empty);
        TGAnalyzeEventHelp.AnalyzeEvent("JMmian");

    }

    private void Start()
    {
        // Decided once at Start, so the gift button keeps this visibility even if the ad check
        // later returns a different answer.
        giftBtn.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
        // Opens the daily panel automatically only when the stored string is exactly "true". A
        // missing key returns an empty string, so nothing opens.
        if (PlayerPrefs.GetString("DailyPanel") == "true")
        {
            DailyBtnClick();
        }
    }
    private void Update()
    {
        //倒计时
        if(isTimer)
        {
            hasTime -= Time.deltaTime;
            // Splits the remaining seconds for the label, e.g. hasTime 75.4 gives minute 1 and
            // second 15, shown as "01:15".
            tempMinute = (int)(hasTime / 60);
            tempSecond = (int)(hasTime % 60);
            giftTimerTxt.text = string.Format("{0:d2}:{1:d2}", tempMinute, tempSecond);
            // The last frame can push hasTime below zero, so it is clamped to 0. The label is
            // cleared and the gift icon and animation come back, so the next tap can ask for a
            // video again.
            if(hasTime <= 0)
            {
                hasTime = 0;
                isTimer = false;
                giftTimerTxt.text = string.Empty;
                //领取免费金币按钮置换
                giftBtn.transform.Find("Img").GetComponent<Animation>().Play();
                freeCoinIma.gameObject.SetActive(true);
            }
        }
        //每日签到图标动画
        if (TimeManager.Instance.Sec3 || TimeManager.Instance.Sec7 || TimeManager.Instance.Sec15 || TimeManager.Instance.Sec25)
        {
            dailyTime += Time.deltaTime;
            if (dailyTime >= 2.5f)
            {
                dailyTime = 0;
                AnimationIcon();
            }
        }
    }
    private float dailyTime=0;
    private void AnimationIcon()
    {
        // Punches 25 degrees on Y and Z for 1 second with vibrato 10. SetUpdate(true) runs it on
        // unscaled time, so it still plays when Time.timeScale is 0.
        DailyBtn.transform.DOPunchRotation(new Vector3(0, 25, 25), 1, 10).SetEase(Ease.Linear).SetUpdate(true);
    }
    private DateTime freeCoinDateTime;
    //************生命周期************
    public override void OnEnter()
    {
        base.OnEnter();
        // Refreshes the coin label from GameFCD.coinNum each time the panel is entered, since
        // other panels may have changed the total.
        UpdateCoins(GameFCD.coinNum);
        gameObject.SetActive(true);
        // Repeats the unlock check from Awake, so a challenge unlocked after Awake is honoured
        // only if isOpenChallenge has been raised by then.
        if (isOpenChallenge > 0)
        {
            challengeBtn.gameObject.SetActive(true);
        }
        //礼包动画
        GiftBtnAnim();
        // Paired with CloseHuTui in OnExit. OnPause hides the panel without calling CloseHuTui.
        GameFCD.adsMng.ActiveHuTui();
        TJAds.RemoveBanner();
    }
    public override void OnPause()
    {
        base.OnPause();
        gameObject.SetActive(false);
    }

    public override void OnResume()
    {
        base.OnResume();
        gameObject.SetActive(true);
    }

    public override void OnExit()
    {
        base.OnExit();
        gameObject.SetActive(false);
        GameFCD.adsMng.CloseHuTui();
    }


    #region  **********button逻辑
    private void FreeCoinTimer()
    {
        // Acts only when the saved end time is still in the future. Otherwise isTimer, the label
        // and the gift icon are left as they are.
        if (DateTime.Now.CompareTo(targetCoinDateTime) < 0)
        {
            isTimer = true;
            //计算剩余时间
            TimeSpan dateDiff = targetCoinDateTime - DateTime.Now;
            hasTime = (float)dateDiff.TotalSeconds;
            // These locals hide the fields of the same name but use the same minute/second split
            // as Update.
            int tempMinute = (int)(hasTime / 60);
            int tempSecond = (int)(hasTime % 60);
            giftTimerTxt.text = string.Format("{0:d2}:{1:d2}", tempMinute, tempSecond);

            // Stops the gift animation and hides the free-coin image until Update sees the
            // countdown reach zero.
            giftBtn.transform.Find("Img").GetComponent<Animation>().Stop();
            freeCoinIma.gameObject.SetActive(false);
        }

    }
    private void GiftBtnAnim()
    {
        RectTransform moneyRecTs = giftBtn.GetComponent<RectTransform>();
        // Snaps the gift button to x -150 and slides it to x 103 over 0.5 s, with y fixed at -838.
        // This replays on every OnEnter.
        moneyRecTs.anchoredPosition = new Vector2(-150f, -838);
        moneyRecTs.DOAnchorPosX(103, 0.5f);
        AdsManager.Event("home_online",string.Empty,string.Empty);


    }
    private void SettingBtnClick()
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        settingPanel.gameObject.SetActive(true);

        // Syncs the icons before the player can toggle them, because GameFCD's flags may have
        // changed elsewhere.
        UpdateAudioActive();

        TGAnalyzeEventHelp.AnalyzeEvent("kickSet");
        TGAnalyzeEventHelp.AnalyzeEvent("JMset");
    }
    private void ShopBtnClick()
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        GameFCD.ScreenDarken();
        // The tween of t from 0 to 2 over 0.5 s acts only as a timer. Its value is never read, and
        // the shop panel is pushed when it completes, after the screen darkening has started.
        int t = 0;
        DOTween.To(() => t, (x) => t = x, 2, 0.5f)
            .OnComplete(() =>
            {
                UIMng.PushPanel(UIPanelType.ShopPanel);
            });
        AdsManager.Event("new_tap_Skin_shop", string.Empty, string.Empty);
        TGAnalyzeEventHelp.AnalyzeEvent("kickSkin");
    }
    private void AchievementBtnClick()  //成就按钮
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        transform.Find("AchievementPanel").gameObject.SetActive(true);
        AdsManager.Event("Start_Achievement",string.Empty,string.Empty);
        TGAnalyzeEventHelp.AnalyzeEvent("kicksuccess");
        TGAnalyzeEventHelp.AnalyzeEvent("JMsuccess");
    }
    private void DailyBtnClick()    //每日签到按钮
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        transform.Find("DailyPanel").gameObject.SetActive(true);
        // The coin label is hidden while the daily panel is open. This method does not show it
        // again.
        coinTxt.gameObject.SetActive(false);
        // Kills any scale tween still running on the background and restarts from 0.6 to 1 over
        // 0.4 s, so repeated taps restart the pop-in instead of stacking tweens.
        transform.Find("DailyPanel/BG").DOKill();
        transform.Find("DailyPanel/BG").transform.DOKill();
        transform.Find("DailyPanel/BG").localScale = Vector3.one * 0.6f;
        transform.Find("DailyPanel/BG").DOScale(Vector3.one, 0.4f).SetEase(Ease.Linear);

        AdsManager.Event("qd", string.Empty, string.Empty);
        TGAnalyzeEventHelp.AnalyzeEvent("kickQD");
    }
    private void GiftBtnClick()     //礼包按钮
    {
        Debug.Log("-----isTimer--------" + isTimer);
        // Taps during the cooldown do nothing, so a new video cannot be requested before the
        // minute is up.
        if (isTimer)
        {
            return;
        }
        // VideoBtnCallBackIncent receives whether the rewarded video succeeded.
        GameFCD.adsMng.ShowIncent(VideoBtnCallBackIncent);
        TGAnalyzeEventHelp.AnalyzeEvent("KickgoldFree");
        AdsManager.Event("new_tap_video",string.Empty,string.Empty);
        
    }
    /// <summary>
    /// On success it starts a one-minute cooldown, saves its end time, restarts the label through
    /// FreeCoinTimer, and animates a 200-coin reward. On failure it only shows a toast.
    /// </summary>
    private void VideoBtnCallBackIncent(bool result)//视频激励广告按钮回调
    {
        //视频
        if (result)
        {
            Debug.Log("-成功-----result----------" + result);
            isTimer = true;
            freeCoinIma.gameObject.SetActive(false);
            freeCoinDateTime = DateTime.Now;
            // The new end time is 60 seconds from now, so the label starts at about "01:00" and
            // reaches zero one minute later.
            targetCoinDateTime = DateTime.Now.AddMinutes(1);
            string year = targetCoinDateTime.Year.ToString();
            string month = targetCoinDateTime.Month.ToString();
            string day = targetCoinDateTime.Day.ToString();
            string hour = targetCoinDateTime.Hour.ToString();
            string minute = targetCoinDateTime.Minute.ToString();
            string second = targetCoinDateTime.Second.ToString();
            // Parts are written without zero padding, such as a single-digit month. This matches
            // the int.Parse reading in Awake.
            PlayerPrefs.SetString("FreeCoinTime", year + "-" + month + "-" + day + "-" + hour + "-" + minute + "-" + second);
            PlayerPrefs.Save();


            TimeSpan dateDiff = targetCoinDateTime - DateTime.Now;
            hasTime = (float)dateDiff.TotalSeconds;
            // Because the end time is in the future, FreeCoinTimer recomputes hasTime, writes the
            // first label and hides the gift image and animation.
            FreeCoinTimer();
            StartCoroutine(VideoCoinAnim(200));
            AdsManager.Event("jlgg",string.Empty,string.Empty);
        }
        else
        {
            Debug.Log("-失败-----result----------" + result);
            TJSDKBase.Instance.ShowToast("暂无视频");
        }


    }

    //---移除广告
    private void NoAdBtnClick() //广告按钮
    {
        
    }

    
    private void RedeemBtnClick()
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        // Each time the dialog opens, the input is cleared and the shown balance is refreshed from
        // GameFCD.coinNum, and the entry window is reactivated after a previous redemption hid it.
        redeemInput.text = string.Empty;
        redeemPanel.Find("CoinTxt").GetComponent<Text>().text = GameFCD.coinNum.ToString();
        redeemWindow.gameObject.SetActive(true);
        redeemPanel.gameObject.SetActive(true);
        AdsManager.Event("home_exchange",string.Empty,string.Empty);
    }
    //——唤醒模式声效设置——
    private void AudioBtnClick()    //唤醒模式：音效按钮
    {
        // Flips the stored sound-effect flag, applies it, and mirrors it on the On and Off icons.
        // It then refreshes the play panel's icons, and the challenge play panel's icons only when
        // that panel exists.
        GameFCD.isNormalOff = !GameFCD.isNormalOff;
        GameFCD.NormalAudioCtrl(GameFCD.isNormalOff);
        audioBtn.transform.Find("OnImg").gameObject.SetActive(!GameFCD.isNormalOff);
        audioBtn.transform.Find("OffImg").gameObject.SetActive(GameFCD.isNormalOff);
        GameFCD.playPanel.UpdateAudioActive();
        if (GameFCD.chlgPlayPanel != null)
        {
            GameFCD.chlgPlayPanel.UpdateAudioActive();
        }
    }
    private void MusicBtnClick()    //唤醒模式音乐按钮
    {
        // Works the same way as AudioBtnClick but for music, using isMusicOff and MusicAudioCtrl.
        GameFCD.isMusicOff = !GameFCD.isMusicOff;
        GameFCD.MusicAudioCtrl(GameFCD.isMusicOff);
        musicBtn.transform.Find("OnImg").gameObject.SetActive(!GameFCD.isMusicOff);
        musicBtn.transform.Find("OffImg").gameObject.SetActive(GameFCD.isMusicOff);
        GameFCD.playPanel.UpdateAudioActive();
        if (GameFCD.chlgPlayPanel != null)
        {
            GameFCD.chlgPlayPanel.UpdateAudioActive();
        }
    }
    /// <summary>
    /// Each On icon shows when the matching off flag is false, and each Off icon when it is true,
    /// so exactly one of each pair is active.
    /// </summary>
    public void UpdateAudioActive() //主界面更新声效打开和关闭
    {
        audioBtn.transform.Find("OnImg").gameObject.SetActive(!GameFCD.isNormalOff);
        audioBtn.transform.Find("OffImg").gameObject.SetActive(GameFCD.isNormalOff);

        musicBtn.transform.Find("OnImg").gameObject.SetActive(!GameFCD.isMusicOff);
        musicBtn.transform.Find("OffImg").gameObject.SetActive(GameFCD.isMusicOff);
    }
    private void SettingBackBtnClick()
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        settingPanel.gameObject.SetActive(false);
    }


    public void HappyGlassModeBtnClick(bool ShowGetRewardPanel = false)
    {
        // The mode is recorded before the reward-panel check, so it is set even when the early
        // return is taken.
        EnterGameMode = GameModeEnum.HappyMode;
        if (ShowGetRewardPanel)
        {
            GetCoinPanel.Instance.ShowGetCoinPanel();
            return;
        }
        // Loads the "Game" scene directly, with no tween delay or darkening, unlike the other two
        // mode buttons.
        SceneManager.LoadScene("Game");
        AdsManager.Event("HappyGlassMode",string.Empty,string.Empty);

        if (!HappyModeEnter_First)
        {
            HappyModeEnter_First = true;
            AdsManager.Event("HappyModeEnter_First",string.Empty,string.Empty);
            Debug.Log("--------第一次进入开心模式--------------");
        }
    }
    public void PlayBtnClick(bool ShowGetRewardPanel = false) //玩
    {
        // Records the wake-up mode. When the reward flag is true, the method shows
        // GetBallAndCoinPanel and returns before any sound, analytics or level loading.
        EnterGameMode = GameModeEnum.WakeUpMode;    //普通模式：唤醒模式
        if (ShowGetRewardPanel)
        {
            GetBallAndCoinPanel.Instance.ShowGetCoinPanel();
            return;
        }

        GameFCD.PlayNorAudioByName("AudioClip/Button");
        GameFacade.Instance.isOpenRewardImg = true; //是否打开宝箱奖励图片


        //蒙版变暗
        if (!LevelMng.isTest && LevelMng.CurrentLevel > LevelMng.levelObjs.Length)
        {
            GameFCD.ScreenDarken(UIPanelType.ChapterPanel);
            return;
        }
        int t = 0;
        // After a 0.5 s tween delay, loads the level at index CurrentLevel minus 1, so
        // CurrentLevel 3 loads index 2. The darkening towards PlayPanel starts right away.
        DOTween.To(() => t, (x) => t = x, 1, 0.5f)
            .OnComplete(() =>
            {
                LevelMng.LoadLevel(LevelMng.CurrentLevel - 1);
            });

        GameFCD.SpriteDarken(UIPanelType.PlayPanel);
        AdsManager.Event("new_tap_gamestart",string.Empty,string.Empty);
        // Reports the level as "level." plus the number, e.g. "level.3".
        AdsManager.LevelStart("level."+LevelMng.CurrentLevel.ToString());
        if (!NormalModeEnter_First)
        {
            NormalModeEnter_First = true;
            Debug.Log("----第一次进入唤醒模式----");
            //埋点统计
            AdsManager.Event("NormalModeEnter_First", string.Empty, string.Empty);
        }
    }
    private void ChapterBtnClick()
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        Debug.Log("加载章节");
        GameFCD.ScreenDarken(UIPanelType.ChapterPanel);
    }
    /// <summary>
    /// 挑战模式的布局的按钮
    /// </summary>
    public void ChallengeBtnClick(bool ChallengeModeShowGetRewardPanel = false)
    {
        EnterGameMode = GameModeEnum.ChallageMode;
        if (ChallengeModeShowGetRewardPanel)
        {
            GetBallAndCoinPanel.Instance.ShowGetCoinPanel();
            return;
        }
        Debug.Log("------击中头模式------");
        // Uses GameFCD.chlgPlayPanel with no null check, unlike the audio handlers, and sets it to
        // hithead before the level loads.
        GameFCD.chlgPlayPanel.challengeType = ChallengeType.hithead;
        int t = 0;
        DOTween.To(() => t, (x) => t = x, 1, 0.5f)
            .OnComplete(() =>
            {
                // After the 0.5 s delay, passes 1 and the index one below ChallengeCurLevel2 to
                // LoadChallengeLevel.
                LevelMng.LoadChallengeLevel(1, LevelMng.ChallengeCurLevel2 - 1);
            });
        GameFCD.SpriteDarken(UIPanelType.ChlgPlayPanel);
        AdsManager.Event("ChallengeHintHandMode",string.Empty,string.Empty);
        if (!ChallengeModeEnter_First)
        {
            ChallengeModeEnter_First = true;
            AdsManager.Event("ChallengeModeEnter_First",string.Empty,string.Empty);
            Debug.Log("--------第一次进入挑模式-------------");
        }
    }
    /// <summary>
    /// 更新挑战模式布局图标
    /// </summary>
    /// <param name="challengeSprite"></param>
    public void SetChallengeBtnIcon(Sprite challengeSprite, string leveltxt, bool isUpdate = false)
    {
        challengeImg.sprite = challengeSprite;
        challengeTxt.text = leveltxt;
        if (isUpdate)
        {
            // The red point is only switched on here. Passing isUpdate false leaves its current
            // state unchanged.
            challengeRedPoint.enabled = true;
        }
    }
    public void UpdateCoins(int num)
    {
        coinTxt.text = num.ToString();
    }
    private void RedeemComitBtnClick()    //兑换码提交
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        // An empty input shows one tip. A non-empty code that RedeemCode rejects shows another.
        // The submission event is sent in every case.
        if (redeemInput.text != string.Empty)   //输入不能为空
        {
            bool isValue = GameFacade.Instance.adsMng.RedeemCode(redeemInput.text);
            if (!isValue)  //兑换码不存在
            {
                GiftTipAnim("无效的兑换码");
            }
        }
        else
        {
            GiftTipAnim("兑换码不能为空");
        }
        AdsManager.Event("home_submission",string.Empty,string.Empty);
    }
    private void GiftTipAnim(string tipcontent)
    {
        // Looks up the Tip child on every call and shows the message before fading it out over 1
        // second.
        Text tipTxt = redeemPanel.Find("Tip").GetComponent<Text>();
        tipTxt.text = tipcontent;
        // The previous fade is killed and alpha reset to 1, so a new tip stays its full second.
        tipTxt.DOKill();
        tipTxt.color = new Color(1, 1, 1, 1);
        tipTxt.gameObject.SetActive(true);
        tipTxt.DOFade(0, 1f).OnComplete(() =>
        {
            // Hides the tip once the fade finishes, so it does not stay on screen at zero alpha.
            tipTxt.gameObject.SetActive(false);
        });
    }
    private void RedeemCloseBtnClick()    //关闭兑换
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        // Clears the input before hiding, so the next opening starts empty even if RedeemBtnClick
        // were not the path used.
        redeemInput.text = string.Empty;
        redeemPanel.gameObject.SetActive(false);
        AdsManager.Event("home_confirm",string.Empty,string.Empty);
    }
    private void RedeemSureBtnClick()    //兑换奖励确定按钮
    {
        GameFCD.PlayNorAudioByName("AudioClip/Button");
        redeemInput.text = string.Empty;
        redeemGetWindow.gameObject.SetActive(false);
        redeemPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the entry window and opens the result window. Type 1 shows num in CoinTxt and animates
    /// coins. Type 2 shows num in HintTxt. Any type other than 1 takes the else branch, adding num
    /// to hintNum and saving it under "HINT".
    /// </summary>
    public void RedeemGift(int giftType, int num)
    {
        redeemInput.text = string.Empty;
        redeemWindow.gameObject.SetActive(false);
        if (giftType == 1)  //道具金币类型
        {
            Text coinTxt = redeemGetWindow.Find("CoinTxt").GetComponent<Text>();
            redeemGetWindow.Find("HintTxt").gameObject.SetActive(false);
            coinTxt.text = num.ToString();
            coinTxt.gameObject.SetActive(true);
        }
        if (giftType == 2)  //小球金币类型
        {
            Text hintTxt = redeemGetWindow.Find("HintTxt").GetComponent<Text>();
            redeemGetWindow.Find("CoinTxt").gameObject.SetActive(false);
            hintTxt.text = num.ToString();
            hintTxt.gameObject.SetActive(true);
        }
        redeemGetWindow.gameObject.SetActive(true);

        if (giftType == 1)
        {
            StartCoroutine(RedeemCoinAnim(num));
        }
        else
        {
            //道具赠送大招金币数量本地记录
            GameFCD.hintNum += num;
            PlayerPrefs.SetInt("HINT", GameFCD.hintNum);
            PlayerPrefs.Save();
        }
    }
    private IEnumerator RedeemCoinAnim(int coinnum)
    {
        // Waits 0.5 s, then shows the three coin images 0.05 s apart, before the new total is
        // applied.
        yield return new WaitForSeconds(0.5f);
        GameFCD.PlayNorAudioByName("AudioClip/Coin");
        redeemGetWindow.Find("CoinImgs").GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        redeemGetWindow.Find("CoinImgs").GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        redeemGetWindow.Find("CoinImgs").GetChild(2).gameObject.SetActive(true);

        // Adds the reward to the current total, e.g. 100 + 50 = 150, and pushes it to the redeem
        // label, GameFCD and the pass panel, then saves it.
        int tempCoin = GameFacade.Instance.coinNum + coinnum;
        redeemPanel.Find("CoinTxt").GetComponent<Text>().text = tempCoin.ToString();
        GameFCD.UpdateCoins(tempCoin);
        GameFCD.passPanel.UpdateCoins(tempCoin);
        GameFCD.SaveCoinData();
    }

    /// <summary>
    /// Shows the three coins with the same staggering, but each only when the ad check passes. The
    /// main coin label counts up over 1 second while GameFCD gets the final total at once.
    /// </summary>
    private IEnumerator VideoCoinAnim(int coinnum)
    {
        yield return new WaitForSeconds(0.5f);
        GameFCD.PlayNorAudioByName("AudioClip/Coin");
        giftBtn.transform.Find("FreeCoins").GetChild(0).gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
        yield return new WaitForSeconds(0.05f);
        giftBtn.transform.Find("FreeCoins").GetChild(1).gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
        yield return new WaitForSeconds(0.05f);
        giftBtn.transform.Find("FreeCoins").GetChild(2).gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());


        // For example, with 300 coins and a reward of 200, the label counts from 300 to 500, and
        // OnComplete writes exactly 500.
        int coin = GameFacade.Instance.coinNum + coinnum;   //目标金币数量
        int tempCoin = GameFacade.Instance.coinNum;    //金币初始数量
        DOTween.To(() => tempCoin, (x) => tempCoin = x, coin, 1f)
            .OnUpdate(() =>
            {
                coinTxt.text = tempCoin.ToString();
            })
            .OnComplete(() =>
            {
                coinTxt.text = coin.ToString();
            });
        //文字
        redeemPanel.Find("CoinTxt").GetComponent<Text>().text = tempCoin.ToString();
        // The stored total changes right away, not after the 1-second tween.
        GameFCD.UpdateCoins(coin);
        GameFCD.passPanel.UpdateCoins(coin);
        GameFCD.SaveCoinData();
    }
    /// <summary>
    /// Public counterpart of VideoCoinAnim. It waits 0.15 s, counts coinTxt up to the new total
    /// over 1 second and saves it, but does not update the pass panel or the redeem label.
    /// </summary>
    public IEnumerator CoinAnim(int num)
    {
        yield return new WaitForSeconds(0.15f);
        int coin = GameFacade.Instance.coinNum + num;   //目标金币数量
        int tempCoin = GameFacade.Instance.coinNum;    //金币初始数量
        DOTween.To(() => tempCoin, (x) => tempCoin = x, coin, 1f)
            .OnUpdate(() =>
            {
                coinTxt.text = tempCoin.ToString();
            })
            .OnComplete(() =>
            {
                coinTxt.text = coin.ToString();
            });
        GameFCD.UpdateCoins(coin);
        GameFCD.SaveCoinData();
    }
    #endregion
}
