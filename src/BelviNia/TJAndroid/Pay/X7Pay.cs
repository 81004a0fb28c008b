/*
 * Adapter on its own Java object: init with two keys, then the result names; everything else is
 * inherited.
 */
using UnityEngine;
namespace BelviNia.TJAndroid.Pay
{
    public class X7Pay : PayBase
    {
        public override void Init(string[] key)
        {
            jo = new AndroidJavaObject("com.x7pay.Main");
            jo.Call("init", key[0], key[1]);
            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }
    }
}
