/*
 * Runs the daily check-in panel: a seven-day reward cycle plus four online-time rewards. On enable
 * it reads the stored day count and the "DailyPanel" claim flag from PlayerPrefs and
 * re-initialises each DailyItem slot. The normal button, the rewarded-ad triple button and a click
 * on the claimable slot each pay the day's coins, advance the stored count and set the flag to
 * "false", which blocks further claims. Every frame it shows the online time and fills the
 * progress slider. It also wobbles milestone icons whose Sec flags are set; clicking a reached
 * milestone pays a fixed reward once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyPanel : MonoBehaviour
{
    /// <summary>
    /// Slot i is day i+1, filled from the children of BG/Day in order.
    /// </summary>
    private DailyItem[] dailyItems = new DailyItem[7];
    private Button backBtn; //返回按钮
    private Button okBtn;   //签到按钮
    private Slider timeSlider;
    private Text dailyText; //在线时长
    private Text coinText;  //金币
    private Button Btn_TripleReward;//三倍领取
    private Button Btn_Reward;  //领取单笔奖励
    /// <summary>
    /// Milestone icons for 3, 7, 15 and 25 minutes; each index matches the case of the same number
    /// in TimerImageBtnClick.
    /// </summary>
    private Transform[] timerImageTrans = new Transform[4];
    private GameFacade gameFcd;

    /// <summary>
    /// Set in Awake so DailyItem can run VideoCoinAnim on this panel.
    /// </summary>
    public static DailyPanel instance;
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
        instance = this;
        for (int i = 0; i < dailyItems.Length; i++)
        {
            dailyItems[i] = transform.Find("BG/Day").GetChild(i).GetComponent<DailyItem>();
        }

        timerImageTrans[0] = transform.Find("BG/Time/3");
        timerImageTrans[1] = transform.Find("BG/Time/7");
        timerImageTrans[2] = transform.Find("BG/Time/15");
        timerImageTrans[3] = transform.Find("BG/Time/25");

        backBtn = transform.Find("BG/BackBtn").GetComponent<Button>();
        okBtn = transform.Find("BG/OK").GetComponent<Button>();
        timeSlider = transform.Find("BG/Time/Slider").GetComponent<Slider>();
        dailyText = transform.Find("BG/Text").GetComponent<Text>();
        coinText = transform.Find("CoinTxt").GetComponent<Text>();
        Btn_TripleReward = transform.Find("BG/Btn_TripleReward").GetComponent<Button>();
        Btn_Reward = transform.Find("BG/Btn_Reward").GetComponent<Button>();

        backBtn.onClick.AddListener(CancelPanel);   //返回按钮
        // Claims at single value; the triple path reaches the same method with 3 after an ad.
        okBtn.onClick.AddListener(()=>OkBtnClick(1)); //普通领取按钮
        
        timerImageTrans[0].GetComponent<Button>().onClick.AddListener(() => TimerImageBtnClick(0));
        timerImageTrans[1].GetComponent<Button>().onClick.AddListener(() => TimerImageBtnClick(1));
        timerImageTrans[2].GetComponent<Button>().onClick.AddListener(() => TimerImageBtnClick(2));
        timerImageTrans[3].GetComponent<Button>().onClick.AddListener(() => TimerImageBtnClick(3));

        Btn_TripleReward.onClick.AddListener(()=>Btn_TripleRewardClick());
        Btn_Reward.onClick.AddListener(()=>Btn_RewardClick());
    }

    /// <summary>
    /// The analytics event is sent even when OkBtnClick refuses because today is already claimed.
    /// </summary>
    private void Btn_RewardClick()
    {
        Debug.Log("普通领取");

        OkBtnClick();
        TGAnalyzeEventHelp.AnalyzeEvent("getPT");

    }

    /// <summary>
    /// 三倍领取
    /// </summary>
    private void Btn_TripleRewardClick()
    {
        // Checked before the ad is requested so a claimed day plays no ad; OkBtnClick checks the
        // flag again when the reward callback fires.
        if (PlayerPrefs.GetString("DailyPanel")=="false")
        {
            //提示
            TJSDKBase.Instance.ShowToast("今日已领取");
            return;
        }
        // Coins are paid only from the reward callback, at three times the day's amount.
        TJAds.Param param = new TJAds.Param();
        //定义回调
        param.cbi.Add(TJ.DevKit.EventType.发放奖励, () =>
        {
            // 给与用户奖励
            OkBtnClick(3);
        });
        //定义回调
        param.cbi.Add(TJ.DevKit.EventType.没有广告, () =>
        {
            TJSDKBase.Instance.ShowToast("暂无广告");
        });
        //定义回调
        param.cbi.Add(TJ.DevKit.EventType.关闭, () =>
        {
            // 广告关闭
        });
        //调用请求广告方法
        TJAds.ShowReward(param);

        Debug.Log("三倍领取");
        TGAnalyzeEventHelp.AnalyzeEvent("getThrid");
    }

    private void Update()
    {
        // gameTimer is in seconds, and dividing by 1500 fills the slider at 25 minutes, the last
        // milestone. For example, 900 s gives 0.6.
        if (timeSlider.value <= 1)
        {
            timeSlider.value = TimeManager.Instance.gameTimer / 1500;
        }

        if (TimeManager.Instance.Sec3 || TimeManager.Instance.Sec7 || TimeManager.Instance.Sec15 || TimeManager.Instance.Sec25)
        {
            // dailyTime gathers frame time while any milestone is ready, so ready icons wobble
            // once every 2.5 seconds.
            dailyTime += Time.deltaTime;

            if (dailyTime >= 2.5f)
            {
                dailyTime = 0;

                AnimationTim();
            }
        }

        // For example, 125.4 s gives minute 2 and seconds 5, shown as "02:05"; minutes of 100 or
        // more print all their digits.
        minute = (int)(TimeManager.Instance.gameTimer / 60f);
        seconds = (int)TimeManager.Instance.gameTimer % 60;
        string tempMinute = minute < 10 ? "0" + minute : minute.ToString();
        string tempSeconds = seconds < 10 ? "0" + seconds : seconds.ToString();
        temp = "在线时间 : " + tempMinute + ":" + tempSeconds;
        dailyText.text = temp;
    }

    /// <summary>
    /// Scratch state for Update; dailyTime keeps the wobble interval across frames.
    /// </summary>
    string temp;
    int minute;
    int seconds;
    float dailyTime;

    private void OnEnable()
    {
        // Runs on every enable so the slots reflect any claim made since the panel was last shown.
        ShowPanel();
        coinText.text = GameFCD.coinNum.ToString();
        // The triple button shows only when the ad config allows ads.
        Btn_TripleReward.gameObject.SetActive(TJCfgHelp.TJCfgCanShowAD());
    }
    private void ShowPanel()
    {
        //给签到界面初始化   1、显示第几页  数据
        int dayNum = PlayerPrefs.GetInt("DailyDayNum", 0);

        bool isGeted;
        bool canInp;
        int current = 0;
        // A stored count of 7 means day 7 was claimed, and resetting it to 0 restarts the cycle at
        // day 1.
        if (dayNum >= 7)
        {
            dayNum = 0;
            PlayerPrefs.SetInt("DailyDayNum", dayNum);

        }
        for (int i = 0; i < dailyItems.Length; i++)
        {
            int temp = i + 1;
            // Trace with stored count 2 and the flag not "false": days 1–2 are masked and slot
            // index 2 (day 3) is claimable. current is 3, so day 3 is highlighted if the flag is
            // "true".
            if (temp <= dayNum)
            {
                isGeted = true;
            }
            else
            {
                isGeted = false;
            }

            if (i == dayNum)
            {
                canInp = true;
            }
            else
            {
                canInp = false;
            }
            // Once today is claimed, no slot accepts a click, and current drops to dayNum-1.
            if (PlayerPrefs.GetString("DailyPanel") == "false")
            {
                canInp = false;
                current = dayNum-1;
            }
            else
            {
                current = dayNum+1;
            }

            dailyItems[i].Init(temp, isGeted, canInp, current);
        }

    }

    private void AnimationTim()
    {
        if (TimeManager.Instance.Sec3)
        {
            AnimationIcon(timerImageTrans[0]);
        }
        if (TimeManager.Instance.Sec7)
        {
            AnimationIcon(timerImageTrans[1]);
        }
        if (TimeManager.Instance.Sec15)
        {
            AnimationIcon(timerImageTrans[2]);
        }
        if (TimeManager.Instance.Sec25)
        {
            AnimationIcon(timerImageTrans[3]);
        }
    }

    private void AnimationIcon(Transform trans)
    {
        // Shakes the icon by up to 25° on Y and Z for one second; independent update keeps it
        // running whatever Time.timeScale is.
        trans.DOPunchRotation(new Vector3(0f, 25f, 25f), 1f, 10, 1f).
            SetEase(Ease.Linear).
            SetUpdate(UpdateType.Normal, isIndependentUpdate: true);
    }

    private void CancelPanel()
    {
        // Hides the panel, brings back the main coin text and asks the ads manager for an
        // interstitial.
        gameObject.SetActive(false);
        GameFCD.mainPanel.coinTxt.gameObject.SetActive(true);
        GameFCD.adsMng.ShowInsert();
    }

    private void OkBtnClick(int Multiple = 1)
    {
        if (PlayerPrefs.GetString("DailyPanel") == "false")
        {
            //提示
            TJSDKBase.Instance.ShowToast("今日已领取");
            return;
        }

        //增加金币逻辑
        int dayNum = PlayerPrefs.GetInt("DailyDayNum");
        // The stored count is the number of days already claimed, so +1 gives today's day. For
        // example, stored 2 with Multiple 3 pays 120 × 3 = 360 for day 3.
        dayNum++;
        Debug.Log("第几天签到:" + dayNum);
        // A day outside 1–7 starts no payout, but the count and flag are still saved below.
        switch (dayNum)
        {
            case 1:
                StartCoroutine(VideoCoinAnim(50 * Multiple));
                break;
            case 2:
                StartCoroutine(VideoCoinAnim(80 * Multiple));
                break;
            case 3:
                StartCoroutine(VideoCoinAnim(120 * Multiple));
                break;
            case 4:
                StartCoroutine(VideoCoinAnim(180 * Multiple));
                break;
            case 5:
                StartCoroutine(VideoCoinAnim(240 * Multiple));
                break;
            case 6:
                StartCoroutine(VideoCoinAnim(300 * Multiple));
                break;
            case 7:
                StartCoroutine(VideoCoinAnim(360 * Multiple));
                break;
            default:
                break;
        }

        PlayerPrefs.SetInt("DailyDayNum", dayNum);
        PlayerPrefs.SetString("DailyPanel", "false");
        PlayerPrefs.Save();

        // dayNum - 1 is the slot of the day just claimed; the OK button is then darkened and
        // disabled.
        dailyItems[dayNum - 1].transform.Find("mask").gameObject.SetActive(true);
        dailyItems[dayNum - 1].transform.Find("selec").gameObject.SetActive(false);
        okBtn.GetComponent<Image>().color = Color.black;
        okBtn.enabled = false;
    }

    /// <summary>
    /// 计时领取按钮
    /// </summary>
    /// <param name="index">按钮索引</param>
    private void TimerImageBtnClick(int index)
    {
        // Each case needs its PlayerPrefs flag to differ from "false" and enough online time: 180,
        // 420, 900 or 1500 s (3, 7, 15 or 25 minutes). It then marks the milestone taken, clears
        // its Sec flag to stop the wobble, and pays 50, 100, 150 or 230 coins.
        switch (index)
        {
            case 0:
                if (PlayerPrefs.GetString("DailyTimer3") == "false" || TimeManager.Instance.gameTimer < 180)
                    return;

                // Passes the pre-reward coin count to the main panel; VideoCoinAnim adds the
                // reward itself.
                GameFCD.mainPanel.UpdateCoins(GameFCD.coinNum);
                PlayerPrefs.SetString("DailyTimer3", "false");
                TimeManager.Instance.Sec3 = false;
                AdsManager.Event("zxjl1");
                StartCoroutine(VideoCoinAnim(50));
                break;
            case 1:
                if (PlayerPrefs.GetString("DailyTimer7") == "false" || TimeManager.Instance.gameTimer < 420)
                    return;

                GameFCD.mainPanel.UpdateCoins(GameFCD.coinNum);
                PlayerPrefs.SetString("DailyTimer7", "false");
                TimeManager.Instance.Sec7 = false;
                AdsManager.Event("zxjl2");
                StartCoroutine(VideoCoinAnim(100));
                break;
            case 2:
                if (PlayerPrefs.GetString("DailyTimer15") == "false" || TimeManager.Instance.gameTimer < 900)
                    return;

                GameFCD.mainPanel.UpdateCoins(GameFCD.coinNum);
                PlayerPrefs.SetString("DailyTimer15", "false");
                TimeManager.Instance.Sec15 = false;
                AdsManager.Event("zxjl3");
                StartCoroutine(VideoCoinAnim(150));
                break;
            case 3:
                if (PlayerPrefs.GetString("DailyTimer25") == "false" || TimeManager.Instance.gameTimer < 1500)
                    return;

                GameFCD.mainPanel.UpdateCoins(GameFCD.coinNum);
                PlayerPrefs.SetString("DailyTimer25", "false");
                TimeManager.Instance.Sec25 = false;
                AdsManager.Event("zxjl4");
                StartCoroutine(VideoCoinAnim(230));
                break;
            default:
                break;
        }

        // Saves the milestone flag; an index outside 0–3 also reaches here, having changed
        // nothing.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 领取金币动画
    /// </summary>
    /// <param name="num">展示的get的数量</param>
    /// <returns></returns>
    public IEnumerator VideoCoinAnim(int num)
    {

        // Waits 0.5 s, plays the coin sound and turns on the three FreeCoins children 0.05 s apart
        // before counting.
        yield return new WaitForSeconds(0.5f);
        GameFCD.PlayNorAudioByName("AudioClip/Coin");
        transform.Find("FreeCoins").GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        transform.Find("FreeCoins").GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        transform.Find("FreeCoins").GetChild(2).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        // Reads the total after the delays. For example, 1000 + 360 tweens coinText from 1000 to
        // 1360 over one second, while UpdateCoins and SaveCoinData run right after the tween
        // starts, not when it ends.
        int coin = GameFacade.Instance.coinNum + num;
        int tempCoin = GameFacade.Instance.coinNum;
        DOTween.To(() => tempCoin, x => tempCoin = x, coin, 1).OnUpdate(() => {
            coinText.text = tempCoin.ToString();
        }).OnComplete(() => {
            coinText.text = coin.ToString();
         });
        GameFCD.UpdateCoins(coin);
        GameFCD.SaveCoinData();
    }
}
