/*
 * Coin shop panel: a button index picks a price and a coin amount from two parallel arrays and
 * starts a payment. On success a coin animation plays before the coins are credited. The callback
 * given to ShowPanel runs once with the outcome and is then cleared.
 */
using System.Collections;
using UnityEngine;
namespace HappyGlass
{
 public class BuyCoin : MonoBehaviour
 {
  public GameObject panel;
  public CoinEffect effect;
  public static BuyCoin Instance;
  public GameObject[] items;
  public System.Action<bool> action;
  /// <summary>
  /// Indexed by the same button index as coins; index 3, for example, charges 10 for 1500 coins.
  /// </summary>
  private float[] price = new float[6]
  {
   6f,
   1f,
   5f,
   10f,
   20f,
   30f
  };
  private int[] coins = new int[6]
  {
   600,
   100,
   600,
   1500,
   3600,
   5600
  };
  private void Awake()
  {
   Instance = this;
   FreshPanel();
  }
  private void FreshPanel()
  {
   // Once the index 0 pack has been bought, its item is destroyed and item 5 is shown in its
   // place.
   if (BelviniaHappyGlassHelp.GetInt("BuyFireGift") == 1)
   {
    if (items[0] != null)
    {
     Object.Destroy(items[0]);
     items[0] = null;
    }
    if (!items[5].activeSelf)
    {
     items[5].SetActive(true);
    }
   }
  }
  public void BuyButtonClick(int index)
  {
   Debug.Log("index:" + index);
   string text = ((index != 0) ? (coins[index] + "金币") : "首充礼包");
   TJSDKBase.Instance.Pay(price[index].ToString(), text, "购买" + text, delegate (bool success)
   {
    if (success)
    {
     StartCoroutine(PlayEffect(index));
    }
    else
    {
     TJSDKBase.Instance.ShowToast("购买失败");
     if (action != null)
     {
      action(false);
     }
     action = null;
    }
   }, null, null);
  }
  private IEnumerator PlayEffect(int index)
  {
   effect.PlayEffect();
   yield return new WaitForSeconds(0.8f);
   // Coins are added 0.8 seconds after the animation starts; index 0 also grants 4 hints and calls
   // ShopWater.FreeUnlock(3).
   CoinData.Instance.currentCoinNum += coins[index];
   if (index == 0)
   {
    CoinData.Instance.hintNum += 4;
    ShopWater.FreeUnlock(3);
    BelviniaHappyGlassHelp.SetInt("BuyFireGift", 1);
    FreshPanel();
   }
   if (action != null)
   {
    action(true);
   }
   action = null;
   HidePaenl();
  }
  public void ShowPanel(System.Action<bool> act = null)
  {
   action = act;
   panel.SetActive(true);
  }
  public void HidePaenl()
  {
   panel.SetActive(false);
  }
 }
}
