/*
 * Adapter on the Unity activity: registers the result names, sets up an incentive video with two
 * keys and a fixed label, then logs in; pay and exit are inherited.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    public class MzwPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("initIncent", key[0], key[1], "激励视频");

            OnLoginGame();
        }

        public override void OnLoginGame()
        {
            jo.Call("login");
        }
    }
}
