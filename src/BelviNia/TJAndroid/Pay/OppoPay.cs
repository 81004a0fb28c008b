/*
 * Oppo adapter on the Unity activity. It registers the name-based callback and also a
 * UnityCallback proxy forwarding to TJSDKBase.Instance.OnPayReciever. It sends amounts as integer
 * hundredths.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    public class OppoPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("setUnityCallBack", new UnityCallback(TJSDKBase.Instance.OnPayReciever));
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // A decimal amount string becomes an int in hundredths, e.g. "6" → 600 and "0.99" →
            // 99; RoundToInt absorbs small float error from the multiply.
            jo.Call("pay", Mathf.RoundToInt(float.Parse(moneyAmount) * 100),productName,produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
