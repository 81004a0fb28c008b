/*
 * Migu adapter on its own Java object that needs no keys; Pay takes a billing index instead of an
 * amount.
 */
using System;
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 咪咕
    /// </summary>
    public class MiguPay : PayBase
    {
        public override void Init(string[] key)
        {
            jo = new AndroidJavaObject("com.migu.Main");
            jo.Call("init");
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        public override void Pay(string billingIndex, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = billingIndex;
            mProductName = productName;
            mProduceDesc = produceDesc;

            // The index goes after a fixed first argument 2 and is kept in mMoneyAmount, so
            // AnalyzePay reports the index, not a price.
            jo.Call("pay", 2,billingIndex);
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
