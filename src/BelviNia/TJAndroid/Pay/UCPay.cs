/*
 * UC adapter on the Unity activity: it registers the result names, runs init with two keys and
 * logs in right away. Pay and results are inherited, and exit goes to the activity's onExitGame.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// UC支付
    /// </summary>
    public class UCPay : PayBase
    {
        /// <summary>
        /// 初始化函数
        /// </summary>
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }

            jo.Call("setCallBack", "TJSDK", "OnPayResult");
            jo.Call("init", key[0], key[1]);

            OnLoginGame();
        }

        /// <summary>
        /// 登录函数
        /// </summary>
        public override void OnLoginGame()
        {
            jo.Call("login");
        }

        /// <summary>
        /// 退出函数
        /// </summary>
        public override void OnExitGame()
        {
            jo.Call("onExitGame");
        }

        /// <summary>
        /// 屏幕方向
        /// </summary>
        public class Direction
        {
            /// <summary>
            /// These orientation values are whole words, unlike the digit strings in the other
            /// adapters' Direction classes.
            /// </summary>
            public const string landscape = "landscape";
            public const string portrait = "portrait";
        }
    }
}
