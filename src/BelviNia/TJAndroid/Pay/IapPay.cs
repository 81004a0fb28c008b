/*
 * Channel adapter on its own Java object that needs six keys; Pay and result handling come from
 * the base class.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 爱贝
    /// </summary>
    public class IapPay : PayBase
    {
        public override void Init(string[] key)
        {
            jo = new AndroidJavaObject("com.iapppay.Main");
            jo.Call("setKey", key[2], key[3]);
            // key[4] must be an integer string; otherwise int.Parse throws after setKey has
            // already run.
            jo.Call("init", key[0], key[1], int.Parse(key[4]), key[5]);
        }

        /// <summary>
        /// 支付方向
        /// </summary>
        public class Direction
        {
            public const string landscape = "0";
            public const string portrait = "1";
            public const string landscape_op = "6";
        }
    }
}
