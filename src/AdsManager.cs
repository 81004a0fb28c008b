using System;
using UnityEngine;

/// <summary>
/// Ads, analytics and redeem codes for the main game, through the publisher's SDK.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public bool isOpenAd;
    public GameObject huTui;    //互推图标

    private void Awake()
    {
        isOpenAd = TJCfgHelp.TJCfgCanShowAD();
    }

    /// <summary>A rewarded video: true once the reward is given, false when there is no video.</summary>
    public void ShowIncent(Action<bool> callBack)
    {
        TJAds.Param param = new TJAds.Param();
        param.cbi.Add(TJ.DevKit.EventType.发放奖励, () => callBack(true));
        param.cbi.Add(TJ.DevKit.EventType.没有广告, () => callBack(false));
        TJAds.ShowReward(param);
    }

    public void ShowInsert()
    {
        TJAds.ShowNormal();
    }

    public void ActiveHuTui()
    {
        huTui.SetActive(true);
    }

    public void CloseHuTui()
    {
        huTui.SetActive(false);
    }

    public static void Event(string id, string key, string value)
    {
        TJGsa.Param param = new TJGsa.Param { id = id };
        if (key != string.Empty)
        {
            param.dic.Add(key, value);
        }
        TJGsa.Event(param);
    }

    public static void Event(string id)
    {
        TJGsa.Event(id);
    }

    public static void LevelStart(string level)
    {
        TJGsa.LevelStart(new TJGsa.Param { id = level });
    }

    /// <summary>
    /// Looks the code up in Resources/RedeemCodes (per line: code,gift type,amount; type 1 coins, 2
    /// hints) and gives a known code's gift.
    /// </summary>
    public bool RedeemCode(string code)
    {
        foreach (string line in Resources.Load<TextAsset>("RedeemCodes").text.Split('\n'))
        {
            string[] fields = line.Trim().Split(',');
            if (fields.Length == 3 && fields[0] == code.Trim())
            {
                GameFacade.Instance.mainPanel.RedeemGift(int.Parse(fields[1]), int.Parse(fields[2]));
                return true;
            }
        }
        return false;
    }
}
