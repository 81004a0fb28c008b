/*
 * Meizu adapter on the Unity activity: init with three keys, then login, then the result names are
 * registered, so the callback is set only after login has been requested.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 魅族
    /// </summary>
    public class MeizuPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("init", key[0], key[1], key[2]);

            jo.Call("login");

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }
    }
}
