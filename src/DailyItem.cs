/*
 * Drives one day slot of the seven-day check-in grid. DailyPanel calls Init on every slot each
 * time the panel is shown. It passes whether the day is already taken, whether this slot is the
 * claimable one, and the day to highlight. Clicking the claimable slot pays that day's coins
 * through DailyPanel's coin animation and advances the stored day count in PlayerPrefs. It also
 * sets the "DailyPanel" key to "false", the same flag the panel's own claim buttons check and set.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyItem : MonoBehaviour
{
    /// <summary>
    /// The 1-based day this slot stands for; OkBtnClick uses it to pick the reward.
    /// </summary>
    private int dayNum;
    private bool isCanInp;  //能否领取
    private Button okButton;
    private GameFacade gameFcd;
    private Text coinTxt; //主界面分数文本；
    /// <summary>
    /// Looks up GameFacade.Instance on first use and caches it.
    /// </summary>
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
    /// 签到DailyItem 逻辑初始化
    /// </summary>
    /// <param name="dayIndex">第几个item</param>
    /// <param name="isGeted">是否模拟领取过了(前几天领取都不能再领取，要使用下一天)</param>
    /// <param name="canInp">能否点击领取</param>
    /// <param name="current">服务端返回应该领取的天数</param>
    public void Init(int dayIndex, bool isGeted, bool canInp, int current)
    {
        transform.Find("selec").gameObject.SetActive(false);
        transform.Find("mask").gameObject.SetActive(false);

        okButton = transform.Find("bg").GetComponent<Button>();
        // Init runs on every enable of the panel and adds another listener each time; OnDisable
        // removes them all, so one click cannot claim twice.
        okButton.onClick.AddListener(OkBtnClick);

        dayNum = dayIndex;
        coinTxt = GameFCD.mainPanel.coinTxt;
        //不能领取 显示蒙版
        if (isGeted)
        {
            transform.Find("mask").gameObject.SetActive(true);
        }

        Debug.Log("current : " + current + "   dayNum : " + dayNum + "  canInp : " + canInp);
        // A slot is highlighted only when it is the next day and the flag reads "true". Once today
        // is claimed the flag is "false", so no slot is highlighted.
        if (current == dayNum && PlayerPrefs.GetString("DailyPanel") == "true")
        {
            Debug.Log("执行力");
            transform.Find("selec").gameObject.SetActive(true);
        }

        isCanInp = canInp;
    }

    private void OnDisable()
    {
        okButton.onClick.RemoveAllListeners();
    }

    private void OkBtnClick()
    {
        //点击领取
        // Today may already be claimed through the panel's buttons.
        if (!isCanInp || PlayerPrefs.GetString("DailyPanel") == "false")
            return;
        Debug.Log("第几天 : " + dayNum);
        int dayCoin;
        // These are the same per-day amounts DailyPanel.OkBtnClick pays at single value; a day
        // outside 1–7 pays 0.
        switch (dayNum)
        {
            case 1:
                dayCoin = 50;
                break;
            case 2:
                dayCoin = 80;
                break;
            case 3:
                dayCoin = 120;
                break;
            case 4:
                dayCoin = 180;
                break;
            case 5:
                dayCoin = 240;
                break;
            case 6:
                dayCoin = 300;
                break;
            case 7:
                dayCoin = 360;
                break;
            default:
                dayCoin = 0;
                break;
        }

        //以下为增加金币逻辑
        DailyPanel.instance.StartCoroutine(DailyPanel.instance.VideoCoinAnim(dayCoin));

        //以下为逻辑脚本
        int savedDayNum = PlayerPrefs.GetInt("DailyDayNum");
        // The stored count becomes this slot's day. For example, 2 becomes 3 after claiming day 3,
        // so the next ShowPanel offers day 4.
        savedDayNum++;
        PlayerPrefs.SetInt("DailyDayNum", savedDayNum);
        PlayerPrefs.SetString("DailyPanel", "false");
        PlayerPrefs.Save();
        isCanInp = false;

        transform.Find("mask").gameObject.SetActive(true); //显示蒙版
        transform.Find("selec").gameObject.SetActive(false);    //关闭选中效果
    }

    public IEnumerator CoinAnim(int num)
    {
        yield return new WaitForSeconds(0.15f);
        // Adds num to the shared total and rolls coinTxt, the main panel's coin text, up over one
        // second. The new total is stored right away, not when the tween ends.
        int coin = GameFacade.Instance.coinNum + num;
        int tempCoin = GameFacade.Instance.coinNum;
        DOTween.To(()=>tempCoin,x=> tempCoin = x,coin,1).OnUpdate(()=> {
            coinTxt.text= tempCoin.ToString();
        }).OnComplete(()=> {
            coinTxt.text = coin.ToString();
        });
        GameFCD.UpdateCoins(coin);
        GameFCD.SaveCoinData();
    }
}
