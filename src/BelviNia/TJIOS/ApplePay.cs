/*
 * iOS in-app purchase bridge to native functions linked into the app. Each public method stores
 * its caller's callback in one static delegate and hands the static PayResultCallback to native
 * code. That callback forwards every result to whichever delegate was stored last. Init, Pay and
 * RestorePay therefore share one slot: calling any of them replaces the callback of the others.
 */
using System;
using System.Runtime.InteropServices;
using AOT;

namespace BelviNia.TJIOS
{
    /// <summary>
    /// 苹果内购
    /// </summary>
    public class ApplePay : MonoSingleton<ApplePay>
    {
        /// <summary>
        /// 该委托必须和ios定义的一致
        /// </summary>
        /// <param name="goodID"></param>
        /// <param name="flag"></param>
        public delegate void PayResultDelegate(string goodID, bool flag);
        /// <summary>
        /// Static because PayResultCallback must be static to be callable from native code; it is
        /// null until the first public call.
        /// </summary>
        static PayResultDelegate payResultDelegate = null;
        /// <summary>
        /// 必须用MonoPInvokeCallback
        /// </summary>
        /// <param name="goodID"></param>
        /// <param name="flag"></param>
        [MonoPInvokeCallback(typeof(PayResultDelegate))]
        static void PayResultCallback(string goodID, bool flag)
        {
            // A result arriving before any public method has run is dropped.
            if (payResultDelegate != null)
                payResultDelegate(goodID, flag);
        }

        /// <summary>
        /// 购买商品  goodID:商品ID      callBack:购买结果回调
        /// </summary>
        [DllImport("__Internal")]
        static extern void pay(string goodID, PayResultDelegate callBack);

        /// <summary>
        /// 恢复购买
        /// </summary>
        [DllImport("__Internal")]
        static extern void restorePay(PayResultDelegate callBack);

        /// <summary>
        /// 初始化
        /// </summary>
        [DllImport("__Internal")]
        static extern void initPay(PayResultDelegate callBack);

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(Action<string,bool> callBack)
        {
            // A null callBack does not fail here but throws when the first result arrives.
            payResultDelegate = (goodID, flag) =>
            {
                callBack(goodID, flag);
            };
            initPay(PayResultCallback);
        }

        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="goodID"></param>
        /// <param name="callBack"></param>
        public void Pay(string goodID, Action<string, bool> callBack)
        {
            payResultDelegate = (gID, flag) =>
            {
                callBack(gID, flag);
            };
            // A late reply to an earlier Init or RestorePay also lands in this callback, so
            // callers should check goodID.
            pay(goodID, PayResultCallback);
        }

        /// <summary>
        /// 恢复购买
        /// </summary>
        public void RestorePay(Action<string, bool> callBack)
        {
            payResultDelegate = (goodID, flag) =>
            {
                callBack(goodID, flag);
            };
            restorePay(PayResultCallback);
        }
    }
}
