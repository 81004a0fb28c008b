// Plain stand-in for the publisher's ad and analytics SDK: a rewarded video plays at once (or there
// is none), interstitials and banners are printed, analytics print their events. Two settings, read
// once from the environment: TJSDK_AD_AVAILABLE (is a video there, default yes) and
// TJSDK_CAN_SHOW_AD (what TJCfgCanShowAD answers, default yes); "0" turns either off.
using System;
using System.Collections.Generic;
using System.Linq;
using TJ.DevKit.Sdk.Ads;
using TJ.DevKit.Sdk.Gsa;
using TJ.DevKit.Sdk.Listener;
using TJSDK;
using UnityEngine;

namespace TJ.DevKit
{
    public enum EventType
    {
        发放奖励,
        没有广告,
        关闭
    }
}

namespace TJSDK
{
    public static class SdkSettings
    {
        public static bool adAvailable = Read("TJSDK_AD_AVAILABLE");
        public static bool canShowAd = Read("TJSDK_CAN_SHOW_AD");

        private static bool Read(string name)
        {
            return Environment.GetEnvironmentVariable(name) != "0";
        }
    }
}

namespace TJ.DevKit.Sdk.Listener
{
    public static class AdListener
    {
        internal static void Fire(TJAds.Param param, TJ.DevKit.EventType type)
        {
            Action callBack;
            if (param.cbi.TryGetValue(type, out callBack))
            {
                callBack();
            }
        }
    }
}

namespace TJ.DevKit.Sdk.Gsa
{
    public static class GsaLog
    {
        internal static void Print(string kind, string id, IEnumerable<string> data)
        {
            Debug.Log("analytics: " + kind + " " + id + string.Concat(data.Select(d => " " + d)));
        }
    }
}

namespace TJ.DevKit.Sdk.Ads
{
    public static class AdLog
    {
        internal static void Print(string what)
        {
            Debug.Log("ads: " + what);
        }
    }
}

public static class TJAds
{
    public enum Place
    {
        游戏内
    }

    public class Param
    {
        public Dictionary<TJ.DevKit.EventType, Action> cbi = new Dictionary<TJ.DevKit.EventType, Action>();
        public Place place;
    }

    public static void ShowReward(Param param)
    {
        if (!SdkSettings.adAvailable)
        {
            AdLog.Print("no rewarded video");
            AdListener.Fire(param, TJ.DevKit.EventType.没有广告);
            return;
        }
        AdLog.Print("rewarded video watched");
        AdListener.Fire(param, TJ.DevKit.EventType.发放奖励);
        AdListener.Fire(param, TJ.DevKit.EventType.关闭);
    }

    public static void ShowNormal()
    {
        AdLog.Print("interstitial");
    }

    public static void ShowNormal(Param param)
    {
        ShowNormal();
    }

    public static void ShowBanner(Param param)
    {
        AdLog.Print("banner " + param.place);
    }

    public static void RemoveBanner()
    {
        AdLog.Print("banner removed");
    }
}

public static class TJGsa
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic = new Dictionary<string, string>();
    }

    public static void Event(Param param)
    {
        GsaLog.Print("event", param.id, param.dic.Select(p => p.Key + "=" + p.Value));
    }

    public static void Event(string id)
    {
        Event(new Param { id = id });
    }

    public static void LevelStart(Param param)
    {
        GsaLog.Print("level start", param.id, param.dic.Select(p => p.Key + "=" + p.Value));
    }

    public static void LevelFail(Param param)
    {
        GsaLog.Print("level fail", param.id, param.dic.Select(p => p.Key + "=" + p.Value));
    }
}

public static class TGAnalyzeEventHelp
{
    public static void AnalyzeEvent(string id, Dictionary<string, object> data = null)
    {
        GsaLog.Print("event", id, (data ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value));
    }
}

public static class TJCfgHelp
{
    public static bool TJCfgCanShowAD()
    {
        return SdkSettings.canShowAd;
    }
}
