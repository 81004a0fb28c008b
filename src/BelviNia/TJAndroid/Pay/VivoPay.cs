/*
 * Vivo adapter on the Unity activity with three init keys. Unlike most adapters, it formats the
 * amount before storing it, so AnalyzePay reports the formatted value.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// Vivo支付
    /// </summary>
    public class VivoPay : PayBase
    {
        /// <summary>
        /// 支付渠道
        /// </summary>
        public enum PayType
        {
            board,
            weixin,
            alipay
        }
        /// <summary>
        /// 初始化函数
        /// </summary>
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0], key[1], key[2]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            // For example "6" → "6.00" and "12.5" → "12.50", using an invariant '.' separator. The
            // same string goes to Java and to mMoneyAmount. A non-numeric amount throws before any
            // field is stored.
            mMoneyAmount = float.Parse(moneyAmount).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            mProductName = productName;
            mProduceDesc = produceDesc;
            jo.Call("pay", mMoneyAmount, productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
