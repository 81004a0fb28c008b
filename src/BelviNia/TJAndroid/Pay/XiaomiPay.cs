/*
 * Xiaomi adapter on its own Java object. Init passes two keys, registers the result names and logs
 * in. Pay sends the amount as an int, and exit goes to onExitGame.
 */
using BelviNia.TJAndroid.Tools;
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    public class XiaomiPay : PayBase
    {
        public override void Init(string[] key)
        {
            jo = new AndroidJavaObject("com.mi.pay.Main");
            jo.Call("init", key[0], key[1]);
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
            // Only whole-number strings parse: "6" → 6, while "6.00" throws FormatException after
            // the order fields were already stored.
            jo.Call("pay", int.Parse(mMoneyAmount));
            this.payCallBack = payCallBack;
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
