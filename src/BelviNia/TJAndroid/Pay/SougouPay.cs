/*
 * Sogou adapter on the Unity activity: it registers the result names, then runs init with one key.
 * Pay sends the amount as an int, and exit goes to onExitGame.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 搜狗支付
    /// </summary>
    public class SougouPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // The cast truncates toward zero: "6" → 6, "6.9" → 6, "0.5" → 0. Only whole amounts
            // survive, while mMoneyAmount keeps the original string.
            jo.Call("pay", (int)float.Parse(moneyAmount), productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
