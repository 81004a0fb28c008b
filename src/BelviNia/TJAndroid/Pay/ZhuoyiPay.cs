/*
 * Adapter on its own Java object. Init is guarded, so repeated calls keep the first object and
 * keys. Amounts go out as strings in hundredths.
 */
namespace BelviNia.TJAndroid.Pay
{
    public class ZhuoyiPay : PayBase
    {
        public override void Init(string[] key)
        {
            // A second Init does nothing, so keys passed later are ignored.
            if (jo == null)
            {
                jo = new UnityEngine.AndroidJavaObject("com.zhuoyi.pay.Main");
                jo.Call("init", key[0], key[1]);
                jo.Call("setCallBack", "TJSDK", "OnPayResult");
            }
        }

        public override void Pay(string moneyAmount, string productName, string produceDesc, System.Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;
            // For example "1.5" → "150".
            jo.Call("pay", UnityEngine.Mathf.RoundToInt(float.Parse(moneyAmount) * 100).ToString(), productName, produceDesc);
            this.payCallBack = payCallBack;
        }
    }
}
