/*
 * Daily reward panel for a timed card whose length in days (3, 7 or 30) is stored as VipType.
 * Showing the panel lists that card's coin and hint reward and shows either the claim button or
 * the claimed marker. Claiming credits the reward, plays the coin effect and records the claim
 * time that gates the next claim.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace HappyGlass
{
 public class DailyReward : MonoBehaviour
 {
  public GameObject panel;
  public Text coinNum;
  public Text hintNum;
  public Button get;
  public Button alreadyGet;
  public Text leftTime;
  public Text vipTime;
  public Text vip;
  public CoinEffect coinEffect;
  private void Awake()
  {
  }
  public void ShowDailyRewardPanel()
  {
   // An expired card is ended before the panel is set up; without a card there is no StartTime.
   if (BelviniaHappyGlassHelp.HasKey("VipType"))
   {
    CoinData.Instance.CheckVipOver();
   }
   TJGsa.Event(new TJGsa.Param
   {
    id = "Moon_card"
   });
   panel.SetActive(true);

   // With no card, the 3-day rewards are shown; these amounts mirror the ones granted in GetAward.
   switch (BelviniaHappyGlassHelp.GetInt("VipType", 3))
   {
    case 3:
     coinNum.text = "X 100";
     hintNum.text = "X 1";
     break;
    case 7:
     coinNum.text = "X 150";
     hintNum.text = "X 1";
     break;
    case 30:
     coinNum.text = "X 180";
     hintNum.text = "X 1";
     break;
   }
   if (BelviniaHappyGlassHelp.HasKey("VipType"))
   {
    @get.gameObject.SetActive(CoinData.Instance.CanGetVipDailyAward);
    alreadyGet.gameObject.SetActive(!CoinData.Instance.CanGetVipDailyAward);
   }
   else
   {
    // Without a card the claim button still shows, and GetAward then only closes the panel.
    @get.gameObject.SetActive(true);
    alreadyGet.gameObject.SetActive(false);
   }
  }
  private void Update()
  {
  }
  public void GetAward()
  {
   if (!BelviniaHappyGlassHelp.HasKey("VipType"))
   {
    Close();
    return;
   }
   switch (BelviniaHappyGlassHelp.GetInt("VipType"))
   {
    case 3:
     CoinData.Instance.hintNum++;
     CoinData.Instance.currentCoinNum += 100;
     coinEffect.PlayEffect();
     break;
    case 7:
     CoinData.Instance.hintNum++;
     CoinData.Instance.currentCoinNum += 150;
     coinEffect.PlayEffect();
     break;
    case 30:
     CoinData.Instance.hintNum++;
     CoinData.Instance.currentCoinNum += 180;
     coinEffect.PlayEffect();
     break;
   }
   // Recorded for any stored card value; CanGetVipDailyAward then keeps the claim button hidden
   // for a full day.
   CoinData.Instance.LastGetAwardTime = DateTime.Now;
   @get.gameObject.SetActive(false);
   alreadyGet.gameObject.SetActive(true);
  }
  public void Close()
  {
   panel.SetActive(false);
  }
 }
}
