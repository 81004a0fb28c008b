/*
 * Huawei channel adapter that talks to the current Unity activity. Init passes seven keys and logs
 * in at once. OnPayResult parses pipe-separated strings. Status codes work as in the base handler,
 * plus clearing a cached request id. "restore" messages re-grant an earlier purchase straight into
 * game state: coins, hints, shop unlocks, saved flags or VIP cards. Pay is inherited, so the
 * amount and name it stores are what AnalyzePay reports on success.
 */
using HappyGlass;
using UnityEngine;

namespace BelviNia.TJAndroid.Pay
{
    /// <summary>
    /// 华为支付
    /// </summary>
    public class HuaweiPay : PayBase
    {
        public override void Init(string[] key)
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                jo = cls.GetStatic<AndroidJavaObject>("currentActivity");
            }
            // key must hold at least seven entries; a shorter array throws
            // IndexOutOfRangeException before login is attempted.
            jo.Call("init", key[0], key[1], key[2], key[3], key[4], key[5], key[6]);
            // Login is requested right after init on the same activity, so it always follows a
            // completed init call.
            OnLoginGame();

        }

        public override void OnLoginGame()
        {
            jo.Call("loginGame");
        }

        public override void OnSwitchAccount()
        {
            // Account switching here only calls showfloat on the activity.
            jo.Call("showfloat");
        }


        public override void OnPayResult(string result)
        {
            // Field 0 is the status or "restore". On success, field 1 is the id given to
            // removeCacheRequestId. On restore, field 1 is the product name and field 2 the id.
            // For example "0|abc" pays out, and "restore|<name>|abc" re-grants <name>.
            string[] validata = result.Split('|');
            if ("0" == validata[0])
            {
                TJLog("支付成功");
                // The cached id is removed before the callback runs, so removal still happens if
                // the callback throws.
                jo.Call("removeCacheRequestId", validata[1]);
                // The callback is cleared after one use, so a duplicate success message cannot
                // fire it twice, though AnalyzePay below still runs again.
                if (payCallBack != null)
                {
                    payCallBack(true);
                    payCallBack = null;
                }
                // Reports the amount and name stored by the last Pay call, not values taken from
                // the message.
                TJSDKBase.Instance.AnalyzePay(mMoneyAmount, mProductName);
            }
            else if ("1" == validata[0])
            {
                // Failure and cancel both report false, so the caller cannot tell them apart
                // through the callback.
                TJLog("支付失败");
                if (payCallBack != null)
                {
                    payCallBack(false);
                    payCallBack = null;
                }
            }
            else if ("-1" == validata[0])
            {
                TJLog("支付取消");
                if (payCallBack != null)
                {
                    payCallBack(false);
                    payCallBack = null;
                }
            }
            else if (validata[0] == "restore")//恢复购买
            {
                TJLog("恢复购买：" + validata[1]);
                // Each pack branch removes the request id, adds a fixed number of coins and hints,
                // unlocks a shop item, saves a purchase flag and shows a toast.
                if (validata[1] == "新手礼包")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 500;
                    CoinData.Instance.hintNum += 1;
                    ShopWater.Unlock(5);
                    // This pack saves its flag as the string "True" through SetString, while the
                    // other packs store an int 1, so readers must use the matching getter.
                    BelviniaHappyGlassHelp.SetString("GHPack", true.ToString());
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "超值礼包")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 500;
                    CoinData.Instance.hintNum += 2;
                    ShopWater.Unlock(4);
                    BelviniaHappyGlassHelp.SetInt("Pack1", 1);
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "精品礼包")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 3000;
                    CoinData.Instance.hintNum += 5;
                    ShopWater.Unlock(6);
                    BelviniaHappyGlassHelp.SetInt("Pack2", 1);
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "臻品礼包")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 5600;
                    CoinData.Instance.hintNum += 9;
                    // This branch and the next unlock from ShopLook rather than ShopWater.
                    ShopLook.Unlock(9);
                    BelviniaHappyGlassHelp.SetInt("Pack3", 1);
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "贪吃礼包")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 10000;
                    CoinData.Instance.hintNum += 16;
                    ShopLook.Unlock(7);
                    ShopLook.Unlock(10);
                    BelviniaHappyGlassHelp.SetInt("Pack4", 1);
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "600金币")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 600;
                    // FirstPay reads as "True" when unset. The first restored coin pack gets a
                    // one-fifth bonus and flips the flag, e.g. 600 + 600/5 = 720 coins. Any coin
                    // pack restored later gets no bonus.
                    if (bool.Parse(BelviniaHappyGlassHelp.GetString("FirstPay", true.ToString())))
                    {
                        BelviniaHappyGlassHelp.SetString("FirstPay", false.ToString());
                        CoinData.Instance.currentCoinNum += 600 / 5;
                    }
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "1080金币")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 1080;
                    if (bool.Parse(BelviniaHappyGlassHelp.GetString("FirstPay", true.ToString())))
                    {
                        BelviniaHappyGlassHelp.SetString("FirstPay", false.ToString());
                        // Bonus 1080/5 = 216, for 1296 in total when this is the first coin pack.
                        CoinData.Instance.currentCoinNum += 1080 / 5;
                    }
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "3800金币")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 3800;
                    if (bool.Parse(BelviniaHappyGlassHelp.GetString("FirstPay", true.ToString())))
                    {
                        BelviniaHappyGlassHelp.SetString("FirstPay", false.ToString());
                        // Bonus 3800/5 = 760, for 4560 in total.
                        CoinData.Instance.currentCoinNum += 3800 / 5;
                    }
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "10800金币")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 10800;
                    if (bool.Parse(BelviniaHappyGlassHelp.GetString("FirstPay", true.ToString())))
                    {
                        BelviniaHappyGlassHelp.SetString("FirstPay", false.ToString());
                        // Bonus 10800/5 = 2160, for 12960 in total.
                        CoinData.Instance.currentCoinNum += 10800 / 5;
                    }
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "16000金币")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    CoinData.Instance.currentCoinNum += 16000;
                    if (bool.Parse(BelviniaHappyGlassHelp.GetString("FirstPay", true.ToString())))
                    {
                        BelviniaHappyGlassHelp.SetString("FirstPay", false.ToString());
                        // Bonus 16000/5 = 3200, for 19200 in total.
                        CoinData.Instance.currentCoinNum += 16000 / 5;
                    }
                    TJSDKBase.Instance.ShowToast("恢复购买成功");
                }
                else if (validata[1] == "三日卡")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    // VipType stores the card length in days (3, 7 or 30) and StartTime restarts
                    // at local now, so restoring a card again restarts its period; card restores
                    // show no toast.
                    BelviniaHappyGlassHelp.SetInt("VipType", 3);
                    CoinData.Instance.StartTime = System.DateTime.Now;
                }
                else if (validata[1] == "周卡")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    BelviniaHappyGlassHelp.SetInt("VipType", 7);
                    CoinData.Instance.StartTime = System.DateTime.Now;
                }
                else if (validata[1] == "月卡")
                {
                    jo.Call("removeCacheRequestId", validata[2]);
                    BelviniaHappyGlassHelp.SetInt("VipType", 30);
                    CoinData.Instance.StartTime = System.DateTime.Now;
                }
            }
        }
    }
}
