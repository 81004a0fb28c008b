/*
 * Keeps named cooldown timers: SetTimer stores the current time under a key, and CdOver reports
 * whether that many minutes have passed, clearing the key once they have.
 */
using UnityEngine;
using HappyGlass.Five;
using System;
namespace HappyGlass
{
 public class AdsTimeManager : Singleton<AdsTimeManager>
 {
  private bool HasTimer(string key)
  {
   return BelviniaHappyGlassHelp.HasKey(key);
  }
  public void SetTimer(string key)
  {
   BelviniaHappyGlassHelp.SetString(key, DateTime.Now.ToString());
  }
  public bool CdOver(string key, int minutes)
  {
   if (!HasTimer(key))
   {
    return true;
   }
   // The test is strictly greater, so a timer set exactly 5 minutes ago with minutes 5 still
   // returns false.
   if ((DateTime.Now - GetTimer(key)).TotalMinutes > minutes)
   {
    DeleteTimer(key);
    return true;
   }
   return false;
  }
  private DateTime GetTimer(string key)
  {
   return Convert.ToDateTime(BelviniaHappyGlassHelp.GetString(key));
  }
  private void DeleteTimer(string key)
  {
   BelviniaHappyGlassHelp.DeleteKey(key);
  }
 }
}
