/*
 * Channel adapter on the Unity activity that only registers the result names and passes no keys;
 * exit goes to the activity's onExitGame instead of quitting directly.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 金立
    /// </summary>
    public class JinliPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
        }

        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }
    }
}
