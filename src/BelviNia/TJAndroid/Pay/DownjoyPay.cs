/*
 * Downjoy channel adapter: Init builds its own Java object and hands it the names TJSDK and
 * OnPayResult before init with three keys, and Pay sends only the amount while the product fields
 * stay stored for the base result handler.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    public class DownjoyPay : PayBase
    {
        public override void Init(string[] key)
        {
            jo = new AndroidJavaObject("com.downjoy.pay.Main");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0], key[1], key[2]);
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            jo.Call("pay", moneyAmount);
            this.payCallBack = payCallBack;
        }
    }
}
