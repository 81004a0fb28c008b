/*
 * Checks in-app payment across Android channels, Apple's store and local push by booting the game,
 * acting on it and reading the printed device log in Output. StartOn must come before Pay or
 * JavaSays, since it puts the channel and keys in place for the boot and starts a fresh engine and
 * log. Pay queues the device's answer first, then asks for payment, then waits one frame for the
 * callback. JavaSays sends a result message to the TJSDK object directly, with no payment asked
 * for.
 */
using System;
using BelviNia.TJAndroid.Pay;
using BelviNia.TJIOS;
using UnityEngine;
using Xunit;
using static Play;

public class PaymentTests
{
    // The start takes the channel and its keys from TJSDK_CHANNEL and TJSDK_KEYS.
    private static void StartOn(string channel, string keys = null)
    {
        // Set before Start because the boot reads both variables; with a null channel the tests
        // expect HuaweiPay.
        Environment.SetEnvironmentVariable("TJSDK_CHANNEL", channel);
        Environment.SetEnvironmentVariable("TJSDK_KEYS", keys);
        try
        {
            // These preferences are saved before boot, so the game starts with today's login
            // recorded and DailyPanel set to "false".
            Start(() =>
            {
                PlayerPrefs.SetString("LastLoginDate", Today);
                PlayerPrefs.SetString("DailyPanel", "false");
            });
        }
        finally
        {
            // Cleared even when the start throws, so later plain Start() calls, as in P5 and P6,
            // boot with no channel.
            Environment.SetEnvironmentVariable("TJSDK_CHANNEL", null);
            Environment.SetEnvironmentVariable("TJSDK_KEYS", null);
        }
    }

    // Pays 6 for 600 coins; the device answers on the next frame, as answer says or unpaid.
    private static bool? Pay(string answer = null, string amount = "6")
    {
        // Stays null until the callback fires; if it never fires, Pay returns null and Assert.True
        // or Assert.False fails.
        bool? paid = null;
        if (answer != null)
        {
            // "0|id" answers paid with that request id, while "1" or "-1" answers unpaid.
            AndroidJavaObject.AnswerNextPay(answer);
        }
        TJSDKBase.Instance.Pay(amount, "600金币", "购买600金币", ok => paid = ok, null, null);
        // The answer must not arrive during the Pay call itself, only on a later frame.
        Assert.Null(paid);
        Do("wait 0.02");
        return paid;
    }

    private static void JavaSays(string message)
    {
        // Sends the same message the Java side sends with UnitySendMessage, so results can arrive
        // without any Pay call.
        Host.Find("TJSDK").SendMessage("OnPayResult", message);
    }

    [Fact]
    public void P1_ChannelIsInitialisedAndPaysThroughJava()
    {
        StartOn(null);
        Assert.IsType<HuaweiPay>(TJSDKBase.Instance.payBase);
        // Without keys, init is still called with seven empty arguments.
        Assert.Contains("android: currentActivity.init(, , , , , , )", Output);
        Assert.Contains("android: currentActivity.loginGame()", Output);
        Assert.False(Pay());
        Assert.Contains("android: currentActivity.pay(6, 600金币, 购买600金币)", Output);
        Assert.Contains("android: UnitySendMessage(TJSDK, OnPayResult, 1)", Output);
        Assert.True(Pay("0|A1"));
        Assert.Contains("android: currentActivity.removeCacheRequestId(A1)", Output);
        Assert.Contains("analytics: event pay amount=6 product=600金币", Output);
    }

    [Fact]
    public void PayBaseAnswersPaidUnpaidOrCancelled()
    {
        StartOn("Vivo", "app,key,secret");
        Assert.Contains("android: currentActivity.init(app, key, secret)", Output);
        // Later checks read only the output printed after this mark, so lines from init cannot
        // match them.
        int mark = Output.Length;
        Assert.False(Pay("1"));
        Assert.False(Pay("-1"));
        Assert.DoesNotContain("analytics: event pay", Since(mark));
        Assert.True(Pay("0|V9"));
        // Vivo writes the amount as 6.00, while Huawei in P1 writes 6.
        Assert.Contains("analytics: event pay amount=6.00 product=600金币", Since(mark));
    }

    [Fact]
    public void ChannelsSendTheAmountInTheirOwnFormat()
    {
        string[][] channels =
        {
            new[] { "YYB", "pay(60, 600金币, 购买600金币)" },
            new[] { "Papa", "pay(6.00, 600金币, 购买600金币)" },
            new[] { "Samsung", "pay(600, 600金币)" },
            new[] { "Migu", "pay(2, 6)" },
            // 9.9 is held as a float just below 9.9, yet every cent is sent.
            new[] { "Oppo", "pay(990, 600金币, 购买600金币)", "9.9" },
            new[] { "Qihoo", "pay(990, 600金币, 购买600金币)", "9.9" },
            new[] { "Samsung", "pay(990, 600金币)", "9.9" },
            new[] { "Zhuoyi", "pay(990, 600金币, 购买600金币)", "9.9" },
        };
        foreach (string[] channel in channels)
        {
            // Each Start builds a new output writer, so Assert.Contains sees only this channel's
            // log.
            StartOn(channel[0], "1,2,3,4,5,6,7");
            // A third entry replaces the default amount of 6.
            Assert.False(Pay(null, channel.Length > 2 ? channel[2] : "6"));
            Assert.Contains(channel[1], Output);
        }
    }

    [Fact]
    public void P2_HuaweiRestoreGrantsPacksCoinsAndVip()
    {
        StartOn(null);
        // The message has the form restore|product|request id.
        JavaSays("restore|新手礼包|r1");
        Assert.Equal(500, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("HintNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("Water5"));
        Assert.Equal("True", PlayerPrefs.GetString("GHPack"));
        Assert.Contains("removeCacheRequestId(r1)", Output);
        Assert.Contains("showToast(恢复购买成功)", Output);

        JavaSays("restore|600金币|r2");
        // The first 600-coin restore raises coins from 500 to 1220, and a second one adds 600
        // more.
        Assert.Equal(1220, PlayerPrefs.GetInt("CoinNum"));
        JavaSays("restore|600金币|r3");
        Assert.Equal(1820, PlayerPrefs.GetInt("CoinNum"));

        JavaSays("restore|周卡|r4");
        // A week card restore sets VipType to 7 and records a StartTime.
        Assert.Equal(7, PlayerPrefs.GetInt("VipType"));
        Assert.True(PlayerPrefs.HasKey("StartTime"));
        Assert.Contains("removeCacheRequestId(r4)", Output);
    }

    [Fact]
    public void P3_OppoAnswersThroughTheUnityCallback()
    {
        StartOn("Oppo");
        // Oppo reports results through com.tj.sdk.UnityCallback.OnCallback, not through
        // UnitySendMessage.
        Assert.Contains("android: currentActivity.setUnityCallBack(com.tj.sdk.UnityCallback)", Output);
        Assert.False(Pay());
        Assert.Contains("android: currentActivity.pay(600, 600金币, 购买600金币)", Output);
        Assert.Contains("android: com.tj.sdk.UnityCallback.OnCallback(1)", Output);
        Assert.True(Pay("0|O5"));
    }

    [Fact]
    public void P4_SwitchingAccountAndExitingCallTheChannel()
    {
        StartOn("Qihoo");
        TJSDKBase.Instance.payBase.OnSwitchAccount();
        TJSDKBase.Instance.payBase.OnExitGame();
        Assert.Contains("android: currentActivity.doSdkSwitchAccount()", Output);
        Assert.Contains("android: currentActivity.doSdkQuit()", Output);
        // Qihoo hands exit to the SDK without quitting the application.
        Assert.False(EngineHost.QuitRequested);

        // Starting again resets the engine, so this half runs on the default channel.
        StartOn(null);
        TJSDKBase.Instance.payBase.OnSwitchAccount();
        Assert.Contains("android: currentActivity.showfloat()", Output);
        TJSDKBase.Instance.payBase.OnExitGame();
        Assert.Contains("application: quit", Output);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void P5_ApplePayGoesThroughTheNativeStoreAndIsNotPaid()
    {
        Start();
        string answer = null;
        ApplePay.Instance.Init((id, ok) => answer = "init");
        Assert.Contains("ios: store ready", Output);
        ApplePay.Instance.Pay("coins600", (id, ok) => answer = id + " " + ok);
        // The store answers during the call, with no frame wait.
        Assert.Equal("coins600 False", answer);
        Assert.Contains("ios: purchase coins600 not paid", Output);
        ApplePay.Instance.RestorePay((id, ok) => answer = "restored");
        // When there is nothing to restore the callback never fires, so answer keeps its earlier
        // value.
        Assert.Equal("coins600 False", answer);
        Assert.Contains("ios: nothing to restore", Output);
    }

    [Fact]
    public void P6_LocalPushReachesTheDevice()
    {
        Start();
        LocalPush.Instance.RegisterLocalNotification(3600, "回来领金币");
        LocalPush.Instance.CancelLocalNotification();
        Assert.Contains("ios: notification in 3600 s: 回来领金币", Output);
        Assert.Contains("ios: notifications cancelled", Output);
    }
}
