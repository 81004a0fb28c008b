/*
 * Base for the Android channel adapters. A subclass Init must set jo. Pay then records the order,
 * calls the Java pay method and keeps a one-shot callback. OnPayResult fires that callback from a
 * pipe-separated status string. Init, login and account switch default to logging an error, and
 * exit defaults to quitting the game.
 */
using System;
using UnityEngine;
using BelviNia.Tools;
using BelviNia.TJAndroid.Tools;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 支付基类
    /// </summary>
    public class PayBase : TJLogger
    {
        /// <summary>
        /// Java target for every call. It stays null until a subclass Init assigns it, so Pay
        /// before Init throws NullReferenceException.
        /// </summary>
        protected AndroidJavaObject jo;
        /// <summary>
        /// Pending result callback. A new Pay overwrites it, so only the caller of the latest order
        /// is notified.
        /// </summary>
        protected System.Action<bool> payCallBack;
        /// <summary>
        /// The last Pay's amount and name are read by OnPayResult for AnalyzePay.
        /// </summary>
        protected string mMoneyAmount;
        protected string mProductName;
        protected string mProduceDesc;

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Init(params string[] key)
        {
            TJLogError("请重载 Init 方法");
        }

        /// <summary>
        /// 支付
        /// </summary>
        public virtual void Pay(string moneyAmount, string productName, string produceDesc, Action<bool> payCallBack)
        {
            mMoneyAmount = moneyAmount;
            mProductName = productName;
            mProduceDesc = produceDesc;

            jo.Call("pay", moneyAmount, productName, produceDesc);
            this.payCallBack = payCallBack;
        }

        /// <summary>
        /// 支付结果
        /// </summary>
        public virtual void OnPayResult(string result)
        {
            // Only field 0 is read: "0" success, "1" failure, "-1" cancel. Any other value,
            // including an empty message, changes nothing.
            string[] validata = result.Split('|');
            if("0" == validata[0])
            {
                TJLog("支付成功");
                if(payCallBack != null)
                {
                    payCallBack(true);
                    // Cleared after use, so a repeated result message cannot invoke it twice.
                    payCallBack = null;
                }
                // Runs even when no callback is pending, with the last Pay's amount and name.
                TJSDKBase.Instance.AnalyzePay(mMoneyAmount,mProductName);
            }
            else if("1" == validata[0])
            {
                TJLog("支付失败");
                if (payCallBack != null)
                {
                    payCallBack(false);
                    payCallBack = null;
                }
            }
            else if("-1" == validata[0])
            {
                TJLog("支付取消");
                if (payCallBack != null)
                {
                    payCallBack(false);
                    payCallBack = null;
                }
            }
        }

        /// <summary>
        /// 登陆游戏
        /// </summary>
        public virtual void OnLoginGame()
        {
            TJLogError("请重载 OnLoginGame 方法");
        }

        /// <summary>
        /// 切换账号
        /// </summary>
        public virtual void OnSwitchAccount()
        {
            TJLogError("请重载 OnSwitchAccount 方法");
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public virtual void OnExitGame()
        {
            TJTools.Instance.QuitGame();
        }
    }
}
