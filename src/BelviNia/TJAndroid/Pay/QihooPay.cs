/*
 * Adapter on the Unity activity. It registers the result names, then logs in through doSdkLogin.
 * Switch and quit map to the matching doSdk methods. Amounts go out as strings in hundredths.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    public class QihooPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("doSdkLogin");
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
            // For example "12" → RoundToInt(1200f) → "1200". It is sent as a string, unlike the
            // int OppoPay passes.
            jo.Call("pay", Mathf.RoundToInt(float.Parse(moneyAmount) * 100).ToString(), productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("doSdkQuit");
        }
    }
}
