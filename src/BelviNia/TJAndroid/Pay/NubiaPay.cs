/*
 * Nubia adapter on the Unity activity that registers the result names before init with three keys;
 * pay, results and exit are inherited.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 努比亚
    /// </summary>
    public class NubiaPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");

            jo.Call("init", key[0],key[1],key[2]);
        }
    }
}
