/*
 * Lazily created singleton holding the coin and hint counts and a timed card's dates. Setters save
 * the new value and then raise a static event with the old and new numbers, so listeners such as
 * CoinChange can animate the change. Card start and last-claim times are saved as DateTime strings
 * and read back with Convert.ToDateTime.
 */
using System;
using UnityEngine;
namespace HappyGlass
{
 public class CoinData
 {
  public delegate void CoinNumChange(int oldNum, int NewNum);
  public delegate void HintNumChange(int oldNum, int NewNum);
  private static CoinData instance;
  public static CoinNumChange CoinChangeEvent;
  public static HintNumChange HintChangeEvent;
  private DateTime startTime;
  private DateTime overTime;
  private DateTime lastGetAwardTime;
  private int payType = 1;
  public static CoinData Instance
  {
   get
   {
    if (instance == null)
    {
     instance = new CoinData();
     instance.InitData();
    }
    return instance;
   }
  }
  public int PayType
  {
   get
   {
    // The stored value is one-based: 3 reads as 2, while 1 and anything below it read as 0.
    if (payType <= 0)
    {
     return 0;
    }
    return payType - 1;
   }
   set
   {
    payType = value;
   }
  }
  public int currentCoinNum
  {
   get
   {
    return GameFacade.Instance.coinNum;
   }
   set
   {
    // Read before writing so that the event receives the previous count.
    int oldNum = currentCoinNum;
    GameFacade.Instance.coinNum = value;
    PlayerPrefs.SetInt("CoinNum", GameFacade.Instance.coinNum);
    OnCoinChangeEvent(oldNum, value);
   }
  }
  public int hintNum
  {
   get
   {
    return BelviniaHappyGlassHelp.GetInt("HintNum", 0);
   }
   set
   {
    int oldNum = hintNum;
    BelviniaHappyGlassHelp.SetInt("HintNum", value);
    OnHintChangeEvent(oldNum, value);
   }
  }
  public static void OnCoinChangeEvent(int oldNum, int NewNum)
  {
   if (CoinChangeEvent != null)
   {
    CoinChangeEvent(oldNum, NewNum);
   }
  }
  public static void OnHintChangeEvent(int oldNum, int NewNum)
  {
   if (HintChangeEvent != null)
   {
    HintChangeEvent(oldNum, NewNum);
   }
  }
  private void InitData()
  {
  }
  public DateTime StartTime
  {
   get
   {
    return Convert.ToDateTime(BelviniaHappyGlassHelp.GetString("StartTime"));
   }
   set
   {
    startTime = value;
    BelviniaHappyGlassHelp.SetString("StartTime", startTime.ToString());
   }
  }
  public DateTime OverTime
  {
   get
   {
    // Card length in days is the stored VipType; a start at noon with VipType 7 ends at noon seven
    // days later.
    return StartTime.AddDays(BelviniaHappyGlassHelp.GetInt("VipType"));
   }
  }
  public DateTime LastGetAwardTime
  {
   get
   {
    return Convert.ToDateTime(BelviniaHappyGlassHelp.GetString("LastGetAwardTime"));
   }
   set
   {
    lastGetAwardTime = value;
    BelviniaHappyGlassHelp.SetString("LastGetAwardTime", lastGetAwardTime.ToString());
   }
  }
  public bool CanGetVipDailyAward
  {
   get
   {
    if (!BelviniaHappyGlassHelp.HasKey("LastGetAwardTime"))
    {
     return true;
    }
    // Counts whole elapsed days, not calendar days: a claim at 23:00 blocks the next claim until
    // 23:00 the following day.
    return (DateTime.Now - LastGetAwardTime).Days >= 1;
   }
  }
  public void CheckVipOver()
  {
   if (DateTime.Now > OverTime)
   {
    // All card keys are removed together, so HasKey("VipType") becomes false and the card reads as
    // absent.
    BelviniaHappyGlassHelp.DeleteKey("VipType");
    BelviniaHappyGlassHelp.DeleteKey("LastGetAwardTime");
    BelviniaHappyGlassHelp.DeleteKey("StartTime");
    BelviniaHappyGlassHelp.DeleteKey("RemainDays");
   }
  }
 }
}
