using System;
using BelviNia.TJAndroid.Pay;
using UnityEngine;

/// <summary>
/// The SDK object "TJSDK", kept across scenes: it creates the channel's PayBase
/// (BelviNia.TJAndroid.Pay.channel + "Pay") with its keys, and takes the Java side's answers.
/// </summary>
public class TJSDKBase : MonoBehaviour
{
    public static TJSDKBase Instance;
    public string channel;
    public string[] keys;
    public PayBase payBase;

    private void Awake()
    {
        if (Instance != null)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        payBase = (PayBase)Activator.CreateInstance(Type.GetType("BelviNia.TJAndroid.Pay." + channel + "Pay"));
        payBase.Init(keys);
    }

    public void Pay(string moneyAmount, string productName, string productDesc, Action<bool> callBack, string payCode, string extra)
    {
        payBase.Pay(moneyAmount, productName, productDesc, callBack);
    }

    /// <summary>The message the Java side sends with UnitySendMessage.</summary>
    public void OnPayResult(string result)
    {
        payBase.OnPayResult(result);
    }

    /// <summary>The answer that comes through a UnityCallback.</summary>
    public void OnPayReciever(string result)
    {
        payBase.OnPayResult(result);
    }

    public void ShowToast(string text)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            cls.GetStatic<AndroidJavaObject>("currentActivity").Call("showToast", text);
        }
    }

    public void AnalyzePay(string moneyAmount, string productName)
    {
        TJGsa.Event(new TJGsa.Param
        {
            id = "pay",
            dic = { { "amount", moneyAmount }, { "product", productName } }
        });
    }
}
