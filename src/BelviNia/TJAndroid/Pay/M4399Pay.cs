/*
 * 4399 channel adapter on its own Java object. Init needs three keys, the third an integer string.
 * Pay sends only the amount and the product name, while the description is just stored.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 4399支付
    /// </summary>
    public class M4399Pay : PayBase
    {
        public override void Init(string[] key)
        {
            jo = new AndroidJavaObject("com.m4399.pay.Main");
            // int.Parse throws FormatException if key[2] is not an integer string, leaving jo
            // created but not initialised.
            jo.Call("init", key[0], key[1], int.Parse(key[2]));
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            jo.Call("pay", moneyAmount, productName);
            this.payCallBack = payCallBack;
        }

        /// <summary>
        /// Only delegates to the base, so results are handled exactly as in PayBase.
        /// </summary>
        public override void OnPayResult(string result)
        {
            base.OnPayResult(result);
        }

        /// <summary>
        /// 支付方向
        /// </summary>
        public class Direction
        {
            public const string landscape = "0";
            public const string portrait = "1";
            public const string landscape_op = "8";
            public const string portrait_op = "9";
        }
    }
}
