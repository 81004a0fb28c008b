/*
 * A scene-surviving singleton that accumulates play time and runs two trial countdowns, one for a
 * theme and one for a ball skin. Awake keeps the first instance, destroys duplicates, and hooks
 * static scene handlers. When the "HelloStarMain" scene loads or unloads, these handlers set
 * static flags, and Update consumes them: it calls Init on load and stores gameTimer on unload.
 * Init restores play time and any pending trial from end times in PlayerPrefs. CreateTimer starts
 * a trial and persists its end time. The two countdown methods tick the trials and, on expiry,
 * restore the previous skin and shop button states. The flags Sec3 through Sec25 latch once play
 * time passes 3, 7, 15 or 25 minutes and the matching DailyTimer pref is "true".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour {
    /// <summary>
    /// These flags are static so the static scene handlers can set them. The Init flag starts true,
    /// so the first Update runs Init even before any scene event.
    /// </summary>
    private static bool IsInHelloStarGame = true;
    private static bool IsInHelloStarGameInit = true;
    private static bool IsHelloStarGameDestory; 

    /// <summary>
    /// Whether each trial is counting down, with its remaining seconds alongside.
    /// </summary>
    public bool theIsTimer;
    public bool ballIsTimer;
    public float hastheTime;
    public float hasballTime;

    /// <summary>
    /// Seconds of play time. It grows every frame and is persisted as "GameTimerData".
    /// </summary>
    public float gameTimer;
    private Text theText;
    private Text ballText;
    private float tempMinute;
    private float tempBallMinute;
    private float tempSecond;
    private float tempBallSecond;
    /// <summary>
    /// Latched flags: once set true, nothing shown here clears them.
    /// </summary>
    public bool Sec3;
    public bool Sec7;
    public bool Sec15;
    public bool Sec25;
    public bool AllSec;

    /// <summary>
    /// Entries are added by CreateTimer and removed by ClearTimer. The countdowns run on the fields
    /// above, not on this list.
    /// </summary>
    private List<TimeItem> timeItemList = new List<TimeItem>();

    public static TimeManager Instance;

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

  
    private void Awake()
    {
        // A second copy, for example when a scene containing this object is reloaded, removes
        // itself before touching any shared state.
        if (Instance != null) {  
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }

        Instance = this;

        // Keeps the instance, and therefore its timers, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        Debug.Log("----TimeManager-------Awake-------");
        
        SceneManager.sceneLoaded += LoadHelloStarScreenEvent;

        SceneManager.sceneUnloaded += UnLoadHelloStarScreenEvent;
    }

    void OnEnable()
    {
     
    }
    
    void OnDisable()
    {
      
    }

    void OnDestroy()
    {
        Debug.Log("----TimeManager-------OnDestroy-------");
        if (Instance == null)
        {
            SceneManager.sceneLoaded -= LoadHelloStarScreenEvent;

            SceneManager.sceneUnloaded -= UnLoadHelloStarScreenEvent;
        }
       
    }
    
    /// <summary>
    /// Only the HelloStarMain scene matters here. Loading it lets the countdowns run again and
    /// requests a fresh Init on the next Update.
    /// </summary>
    static void LoadHelloStarScreenEvent(Scene scence, LoadSceneMode l)
    {
        if (scence.name == "HelloStarMain")
        {
            Debug.Log("-------------进入hellostat模式-----------------");
            IsInHelloStarGame = true; 
            IsInHelloStarGameInit = true;
            IsHelloStarGameDestory = false;
        }
    }
    
    /// <summary>
    /// Unloading that scene pauses both countdowns and asks Update to store gameTimer.
    /// </summary>
    static void UnLoadHelloStarScreenEvent(Scene scence)
    {
        if (scence.name == "HelloStarMain")
        {
            Debug.Log("-------------退出hellostat模式--------------------");
            IsInHelloStarGame = false;
            IsInHelloStarGameInit = false;
            IsHelloStarGameDestory = true;
        }
    }
    
    private void Start()
    {
      
    }

    private void Init()
    {
        Debug.Log("-------TimeManager--------Start-------");
        // GetFloat returns 0 when the key is absent, so a first run starts play time at zero.
        gameTimer = PlayerPrefs.GetFloat("GameTimerData");
        Debug.Log("游戏计时 : " + gameTimer);
        
        if (PlayerPrefs.HasKey("ThemeTime"))
        {
            string themeTimer = PlayerPrefs.GetString("ThemeTime");
            // Convert.ToDateTime parses the "y-M-d H:m:s" string written by CreateTimer, using the
            // current culture.
            DateTime targetTime = Convert.ToDateTime(themeTimer);
            // A trial that ran out while away from this scene is taken up as well, so that it ends
            // at once on this scene's label.
            if (DateTime.Now.CompareTo(targetTime) < 0 || theIsTimer)
            {
                theIsTimer = true;
                TimeSpan dateDifference = targetTime - DateTime.Now;
                // This can be negative if the trial already ended. The first countdown tick then
                // clamps it to 0 and restores the previous theme.
                hastheTime = (float)dateDifference.TotalSeconds;

                Debug.Log("shijian   :  " + hastheTime);
                theText = GameFCD.shopPanel.transform.Find("Rect/Content/ThemeRect/Themes/Sky/timer").GetComponent<Text>();
                theText.gameObject.SetActive(true);
                // The previous theme index is stored as a string, and it is what the countdown
                // restores on expiry.
                int themePreviousIndex = Convert.ToInt32(PlayerPrefs.GetString("themePreviousIndex"));
                LevelMng.themePreviousIndex = themePreviousIndex;
                // Passes 1, the same index whose shop button ThemeIsTimerDing resets when the
                // trial ends.
                LevelMng.SetPreviousTheme(1);
            }
        }

        if (PlayerPrefs.HasKey("BallTime"))
        {
            string ballTimer = PlayerPrefs.GetString("BallTime");
            DateTime targetTime = Convert.ToDateTime(ballTimer);
            // Same rule as the theme above: a running or already-expired ball trial is taken up
            // again.
            if (DateTime.Now.CompareTo(targetTime) < 0 || ballIsTimer)
            {
                ballIsTimer = true;
                TimeSpan dateDifference = targetTime - DateTime.Now;
                hasballTime = (float)dateDifference.TotalSeconds;
                ballText = GameFCD.shopPanel.transform.Find("Rect/Content/BallRect/Rect/BallImg (1)/Btn/timer").GetComponent<Text>();
                ballText.gameObject.SetActive(true);
                int ballPreviousIndex = Convert.ToInt32(PlayerPrefs.GetString("ballPreviousIndex"));
                LevelMng.ballPreviousIndex = ballPreviousIndex;
                // Applies ball skin 1 while the trial runs. BallIsTimerDoing switches back to the
                // saved previous skin.
                LevelMng.SetBallSkin(1);
            }
        }
      
        // Restores flags already earned before this load. For example, a stored 500 s meets both
        // 180 and 420, so Sec3 and Sec7 become true if their prefs read "true".
        if (Instance.gameTimer >= 3 * 60 && PlayerPrefs.GetString("DailyTimer3") == "true")
        {
            Sec3 = true;
        }
        if (Instance.gameTimer >= 7 * 60 && PlayerPrefs.GetString("DailyTimer7") == "true")
        {
            Sec7 = true;
        }
        if (Instance.gameTimer >= 15 * 60 && PlayerPrefs.GetString("DailyTimer15") == "true")
        {
            Sec15 = true;
        }
        if (Instance.gameTimer >= 25 * 60 && PlayerPrefs.GetString("DailyTimer25") == "true")
        {
            Sec25 = true;
        }
    }

    void Update()
    {
        // The flag is cleared before calling Init, so Init runs once per scene load.
        if (IsInHelloStarGameInit == true)
        {
            IsInHelloStarGameInit = false;
            Debug.Log("------重新加入hello stat-重新初始化--------");
            Init();
        }

        if (IsHelloStarGameDestory == true)
        {
            IsHelloStarGameDestory = false;
            Debug.Log("------hello stat-销毁--------");
            PlayerPrefs.SetFloat("GameTimerData", gameTimer);
        }

        // Play time keeps growing in every scene. Only the trial countdowns are gated on
        // HelloStarMain.
        gameTimer += Time.deltaTime;

        if (theIsTimer && IsInHelloStarGame)
        {
            ThemeIsTimerDing();
        }
        if (ballIsTimer && IsInHelloStarGame)
        {
            BallIsTimerDoing();
        }
        
        // Same thresholds as in Init, checked every frame. The !SecN guard skips flags that are
        // already set.
        if (gameTimer >= 3 * 60 && PlayerPrefs.GetString("DailyTimer3") == "true" && !Sec3)
        {
            Sec3 = true;
        }
        if (gameTimer >= 7 * 60 && PlayerPrefs.GetString("DailyTimer7") == "true" && !Sec7)
        {
            Sec7 = true;
        }
        if (gameTimer >= 15 * 60 && PlayerPrefs.GetString("DailyTimer15") == "true" && !Sec15)
        {
            Sec15 = true;
        }
        if (gameTimer >= 25 * 60 && PlayerPrefs.GetString("DailyTimer25") == "true" && !Sec25)
        {
            Sec25 = true;
        }
    }

    /// <summary>
    /// Counts the theme trial down. For example, 125.7 s shows as "2:5", since the format has no
    /// zero padding.
    /// </summary>
    private void ThemeIsTimerDing()
    {
        hastheTime -= Time.deltaTime;
        tempMinute = (int)(hastheTime / 60);
        tempSecond = (int)(hastheTime % 60);
        theText.text = string.Format("{0}:{1}", tempMinute, tempSecond);
        // On expiry the previously used theme is restored. Button 1 is shown selected but not in
        // use, the previous theme's button is shown in use, and both coin images are hidden.
        if (hastheTime <= 0)
        {
            hastheTime = 0;
            theIsTimer = false;
            theText.gameObject.SetActive(false);
            // The LevelMng getter on the left runs first, so the levelMng field read on the right
            // is already filled.
            LevelMng.themeIndex = levelMng.themePreviousIndex;
            LevelMng.SetThemeSkin(LevelMng.themeIndex);
            GameFCD.shopPanel.themeBtns[1].transform.Find("SelectedImg").gameObject.SetActive(true);
            GameFCD.shopPanel.themeBtns[1].transform.Find("UsingImg").gameObject.SetActive(false);
            GameFCD.shopPanel.themeBtns[1].transform.Find("CoinImg").gameObject.SetActive(false);
            GameFCD.shopPanel.themeBtns[levelMng.themePreviousIndex].transform.Find("SelectedImg").gameObject.SetActive(false);
            GameFCD.shopPanel.themeBtns[levelMng.themePreviousIndex].transform.Find("UsingImg").gameObject.SetActive(true);
            GameFCD.shopPanel.themeBtns[levelMng.themePreviousIndex].transform.Find("CoinImg").gameObject.SetActive(false);
            Debug.Log("theme  时间到");
        }
    }

    /// <summary>
    /// Counts the ball trial down. It reuses the theme's tempMinute and tempSecond scratch fields.
    /// </summary>
    private void BallIsTimerDoing()
    {
        hasballTime -= Time.deltaTime;
        tempMinute = (int)(hasballTime / 60);
        tempSecond = (int)(hasballTime % 60);
        ballText.text = string.Format("{0}:{1}", tempMinute, tempSecond);
        if (hasballTime <= 0)
        {
            hasballTime = 0;
            ballIsTimer = false;
            ballText.gameObject.SetActive(false);
            // The index comes from the same pref that Init copied into LevelMng.ballPreviousIndex,
            // which the button updates below use.
            LevelMng.ballIndex = int.Parse(PlayerPrefs.GetString("ballPreviousIndex"));
            LevelMng.SetBallSkin(LevelMng.ballIndex);

            GameFCD.shopPanel.ballBtns[1].transform.Find("SelectedImg").gameObject.SetActive(true);
            GameFCD.shopPanel.ballBtns[1].transform.Find("UsingImg").gameObject.SetActive(false);
            GameFCD.shopPanel.ballBtns[1].transform.Find("CoinImg").gameObject.SetActive(false);
            GameFCD.shopPanel.ballBtns[levelMng.ballPreviousIndex].transform.Find("SelectedImg").gameObject.SetActive(false);
            GameFCD.shopPanel.ballBtns[levelMng.ballPreviousIndex].transform.Find("UsingImg").gameObject.SetActive(true);
            GameFCD.shopPanel.ballBtns[levelMng.ballPreviousIndex].transform.Find("CoinImg").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The duration is target minus start, not minus now. For example, a start of 10:00:00 and a
    /// target of 10:05:00 give 300 s. Names other than the two cases only join the list.
    /// </summary>
    public void CreateTimer(TimeItem tt, Text text)
    {
        timeItemList.Add(tt);
        
        Debug.Log("开启计时 : " + tt.Name + " 开始时间{" + tt.StartDateTime + "}, 结束时间{" + tt.TargetCoinDateTime + "}.");
        switch (tt.Name)
        {
            case "ThemeTimer":
                theIsTimer = true;
                TimeSpan dateDifference = tt.TargetCoinDateTime - tt.StartDateTime;
                hastheTime = (float)dateDifference.TotalSeconds;
                theText = text;
                text.gameObject.SetActive(true);
                
                string year = tt.TargetCoinDateTime.Year.ToString();
                string month = tt.TargetCoinDateTime.Month.ToString();
                string day = tt.TargetCoinDateTime.Day.ToString();
                string hour = tt.TargetCoinDateTime.Hour.ToString();
                string minute = tt.TargetCoinDateTime.Minute.ToString();
                string second = tt.TargetCoinDateTime.Second.ToString();
                // Written as "y-M-d H:m:s" without padding, which Init later reads back with
                // Convert.ToDateTime.
                PlayerPrefs.SetString("ThemeTime", year + "-" + month + "-" + day + " " + hour + ":" + minute + ":" + second);
                PlayerPrefs.Save();
                break;
            case "BallTimer":
                ballIsTimer = true;
                TimeSpan dateDifference1 = tt.TargetCoinDateTime - tt.StartDateTime;
                hasballTime = (float)dateDifference1.TotalSeconds;
                ballText = text;
                text.gameObject.SetActive(true);
                
                string year1 = tt.TargetCoinDateTime.Year.ToString();
                string month1 = tt.TargetCoinDateTime.Month.ToString();
                string day1 = tt.TargetCoinDateTime.Day.ToString();
                string hour1 = tt.TargetCoinDateTime.Hour.ToString();
                string minute1 = tt.TargetCoinDateTime.Minute.ToString();
                string second1 = tt.TargetCoinDateTime.Second.ToString();
                PlayerPrefs.SetString("BallTime", year1 + "-" + month1 + "-" + day1 + " " + hour1 + ":" + minute1 + ":" + second1);
                PlayerPrefs.Save();
                break;
        }
    }
    
    /// <summary>
    /// Matches by reference. Removing an item that is not present does nothing.
    /// </summary>
    public void ClearTimer(TimeItem tt)
    {
        int index = -1;
        for (int i = 0; i < timeItemList.Count; ++i)
        {
            if (timeItemList[i] == tt)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            timeItemList.Remove(timeItemList[index]);
        }
    }

    /// <summary>
    /// A missing key yields "False" and so false. Any stored text that bool.Parse cannot read
    /// throws FormatException.
    /// </summary>
    public bool CanTimer(string str)
    {
        return bool.Parse(PlayerPrefs.GetString(str, bool.FalseString));
    }

    /// <summary>
    /// Writes the state and flushes it to storage immediately.
    /// </summary>
    public void SetTimerState(string name, string state)
    {
        PlayerPrefs.SetString(name, state);
        Debug.Log(state + "-------");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Losing focus stores gameTimer and saves it. Regaining focus reloads that stored value into
    /// gameTimer.
    /// </summary>
    private void OnApplicationFocus(bool isFocus)
    {
        Debug.Log("----TimeManager-------OnApplicationFocus----------");
        
        if (isFocus)
        {
            gameTimer = PlayerPrefs.GetFloat("GameTimerData");
            Debug.Log("返回到游戏 刷新用户数据");
        }
        else
        {
            Debug.Log("离开游戏 激活推送");
            PlayerPrefs.SetFloat("GameTimerData", gameTimer);
            PlayerPrefs.Save();
        }
        
        PlayerPrefs.Save();
    }
}
