/*
 * Samsung adapter on the Unity activity. It registers the result names, then runs init with seven
 * keys. Pay sends the amount in hundredths as a string, with only the product name.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 三星
    /// </summary>
    public class SamsungPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            // key[5] must parse as an int. If it does not, the exception comes after setCallBack
            // has already run, so the callback is registered but init never happens.
            jo.Call("init", key[0], key[1], key[2], key[3], key[4], int.Parse(key[5]), key[6]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // For example "0.5" → "50" and "6" → "600"; the description is stored but not sent.
            jo.Call("pay", Mathf.RoundToInt(float.Parse(moneyAmount) * 100).ToString(), productName);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }

        /// <summary>
        /// 支付方向
        /// </summary>
        public class Direction
        {
            public const string landscape = "0";
            public const string portrait = "1";
        }
    }
}
