/*
 * A shop panel that grants 200 coins for watching a rewarded video, then blocks the button for a
 * one-minute cooldown shown as mm:ss. When ads are off, or when running in the Windows editor, the
 * coins are granted directly. The cooldown's end time is kept in PlayerPrefs under "FreeCoinTime"
 * as six dash-separated fields. Awake reads it back, and FreeCoinTimer (run on OnEnable and after
 * each click) turns it into the remaining seconds in hasTime. Update then counts hasTime down each
 * frame and hides the timer at zero. A click starts the cooldown before the ad result is known.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopCoinPanel : MonoBehaviour
{

    
    private Button videoBtn;
    private Button closeBtn;

    [HideInInspector]
    public DateTime targetCoinDateTime;
    [HideInInspector]
    private DateTime freeCoinDateTime;
    [HideInInspector]
    public bool isTimer;
    [HideInInspector]
    public float hasTime;

    private Text freeTimerTxt;
    private int tempMinute;
    private int tempSecond;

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
        videoBtn = transform.Find("Panel1/VideoBtn").GetComponent<Button>();
        closeBtn = transform.Find("Panel1/CloseBtn").GetComponent<Button>();
        videoBtn.onClick.AddListener(VideoBtnClick);
        closeBtn.onClick.AddListener(delegate {
            gameObject.SetActive(false);
        });
        freeTimerTxt = transform.Find("Panel1/VideoBtn/FreeTimer/timer").GetComponent<Text>();
        if (PlayerPrefs.HasKey("FreeCoinTime"))
        {
            // The parse expects exactly the year-month-day-hour-minute-second layout that
            // VideoBtnClick writes. Any other stored value breaks int.Parse or the index access.
            string[] dateTimes = PlayerPrefs.GetString("FreeCoinTime").Split('-');
            targetCoinDateTime = new DateTime(int.Parse(dateTimes[0]),
                int.Parse(dateTimes[1]), int.Parse(dateTimes[2]), int.Parse(dateTimes[3]), int.Parse(dateTimes[4]), int.Parse(dateTimes[5]));
        }
    }

    private void OnEnable()
    {
        FreeCoinTimer();
    }

    private void Update()
    {
        if(isTimer)
        {
            hasTime -= Time.deltaTime;
            // For example, hasTime 75.4 gives minute 1 and second 15, which displays as "01:15".
            tempMinute = (int)(hasTime / 60);
            tempSecond = (int)(hasTime % 60);
            freeTimerTxt.text = string.Format("{0:d2}:{1:d2}", tempMinute, tempSecond);
            if(hasTime <= 0)
            {
                hasTime = 0;
                isTimer = false;
                freeTimerTxt.text = string.Empty;
                // Hides the FreeTimer object holding the text. VideoCoinAnim shows it again after
                // the next reward.
                freeTimerTxt.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private void VideoBtnClick()
    {
        // Clicks during a running cooldown are ignored.
        if(isTimer)
            return;
        
        freeCoinDateTime = DateTime.Now;
        // Sets the cooldown end to one minute from now and persists it at once, so the cooldown
        // survives a restart.
        targetCoinDateTime = DateTime.Now.AddMinutes(1);
        string year = targetCoinDateTime.Year.ToString();
        string month = targetCoinDateTime.Month.ToString();
        string day = targetCoinDateTime.Day.ToString();
        string hour = targetCoinDateTime.Hour.ToString();
        string minute = targetCoinDateTime.Minute.ToString();
        string second = targetCoinDateTime.Second.ToString();
        PlayerPrefs.SetString("FreeCoinTime", year + "-" + month + "-" + day + "-" + hour + "-" + minute + "-" + second);
        PlayerPrefs.Save();
        TimeSpan dateDiff = targetCoinDateTime - DateTime.Now;
        // Roughly 60 seconds, which Update then counts down.
        hasTime = (float)dateDiff.TotalSeconds;
        isTimer = true;

        // With ads turned off, or in the Windows editor, the reward is granted without showing a
        // video.
        if (!GameFCD.adsMng.isOpenAd || Application.platform == RuntimePlatform.WindowsEditor)
        {
            StartCoroutine(VideoCoinAnim(200));
            FreeCoinTimer();
            return;
        }

        // The cooldown has already started, whether or not the video succeeds. Only a true result
        // in the callback pays out.
        GameFCD.adsMng.ShowIncent(VideoBtnCallBackIncent);
        AdsManager.Event("new_tap_video", string.Empty, string.Empty);
        FreeCoinTimer();
    }

    private void VideoBtnCallBackIncent(bool result)
    {
        if (result == true)
        {
            StartCoroutine(VideoCoinAnim(200));
            AdsManager.Event("jbjl", string.Empty, string.Empty);
        }
        else
        {
            // When no video was shown, a toast is displayed and no coins are added.
            TJSDKBase.Instance.ShowToast("暂无视频");
        }
    }

    /// <summary>
    /// Reveals the three FreeCoins children: the first after 0.5 s, then the next two 0.05 s apart.
    /// It then shows the timer, adds coinnum to the stored coin count, pushes the new total to the
    /// shop panel, the facade and the pass panel, and saves it.
    /// </summary>
    private IEnumerator VideoCoinAnim(int coinnum)
    {
        yield return new WaitForSeconds(0.5f);
        GameFCD.PlayNorAudioByName("AudioClip/Coin");
        transform.Find("Panel1/FreeCoins").GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        transform.Find("Panel1/FreeCoins").GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        transform.Find("Panel1/FreeCoins").GetChild(2).gameObject.SetActive(true);

        videoBtn.transform.Find("FreeTimer").gameObject.SetActive(true);
        int coin = GameFacade.Instance.coinNum + coinnum;
        GameFCD.shopPanel.UpdateCoins(coin);
        GameFCD.UpdateCoins(coin);
        GameFCD.passPanel.UpdateCoins(coin);
        GameFCD.SaveCoinData();
    }

    private void FreeCoinTimer()
    {
        // Runs only while the stored end time is still ahead. Otherwise isTimer and the text are
        // left unchanged.
        if (DateTime.Now.CompareTo(targetCoinDateTime) < 0)
        {
            isTimer = true;
            TimeSpan dateDiff = targetCoinDateTime - DateTime.Now;
            hasTime = (float)dateDiff.TotalSeconds;
            int minute = (int)(hasTime / 60);
            int second = (int)(hasTime % 60);
            freeTimerTxt.text = string.Format("{0:d2}:{1:d2}", minute, second);
        }
    }
}
