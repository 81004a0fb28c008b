/*
 * Adapter on the Unity activity: Init registers the result names and logs in, Pay reformats the
 * amount to two decimals, and exit goes to the activity's onExitGame.
 */
using UnityEngine;
using BelviNia.Tools;
using BelviNia.TJAndroid.Tools;

namespace BelviNia.TJAndroid.Pay
{
    public class PapaPay : PayBase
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
            jo.Call("login");
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // The amount is rewritten with two decimals and an invariant '.' separator, e.g. "6" →
            // "6.00" and "0.5" → "0.50". mMoneyAmount keeps the caller's original string for
            // AnalyzePay.
            jo.Call("pay", float.Parse(moneyAmount).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
