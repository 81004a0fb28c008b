/*
 * Adapter on the Unity activity. It registers the result names and passes key[0] with a new
 * UnityScreenCaptureHelper to init. It then logs in as guest. Amounts go out in tenths.
 */
using HappyGlass;

using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 应用宝
    /// </summary>
    public class YYBPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");

            jo.Call("init", key[0], new UnityScreenCaptureHelper());

            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login_guest");
        }

        public override void OnSwitchAccount()
        {
            jo.Call("doSdkSwitchAccount");
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // For example "6" → "60", and "0.99" → about 9.9 → "9", because the cast truncates
            // rather than rounds.
            jo.Call("pay", ((int)(float.Parse(moneyAmount) * 10)).ToString(), productName, produceDesc);
            this.payCallBack = payCallBack;
        }
    }
}
