/*
 * Drives the main menu scene through the Play helpers. The tests cover daily login and online-time
 * rewards, settings, the gift button, redeem codes, the shops, skin trials, play time and how each
 * mode is entered. Each test starts the game with Start, often after seeding PlayerPrefs, then
 * sends clicks, typing, key presses and waits through Do. It checks texts, shown objects, saved
 * prefs and the Output log. SameDay starts on a day whose rewards were already opened, so the
 * daily panel stays shut; a start without today's LastLoginDate brings the panel up. Restart
 * starts again with the saved prefs, which lets tests check what persists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MainGameTests
{
    private const string Main = "Canvas/MainPanel/";
    private const string Daily = Main + "DailyPanel/BG/";

    // A start on a day the rewards were already opened, with the daily panel closed.
    private static void SameDay(Action more = null)
    {
        // more runs after the two defaults, so it can change them.
        Start(() =>
        {
            PlayerPrefs.SetString("LastLoginDate", Today);
            PlayerPrefs.SetString("DailyPanel", "false");
            more?.Invoke();
        });
    }

    [Fact]
    public void M1_MainMenuShowsCoinsGiftChallengeAndTheDailyPanel()
    {
        // No LastLoginDate is set here, so the start opens the daily panel.
        Start(() =>
        {
            PlayerPrefs.SetInt("CoinNum", 120);
            PlayerPrefs.SetInt("IsOpenChallenge", 1);
        });
        Assert.Equal("120", Text(Main + "Top/CoinTxt"));
        Assert.True(Shown(Main + "ChallengeBtn"));
        Assert.True(Shown(Main + "DailyPanel"));
        Assert.True(Shown(Main + "Top/GiftBtn"));
        // The gift button starts to the left of its place, at a negative x, and slides in to x 103
        // within half a second.
        Assert.True(Get<RectTransform>(Main + "Top/GiftBtn").anchoredPosition.x < 0);
        Do("wait 0.5");
        Assert.Equal(103f, Get<RectTransform>(Main + "Top/GiftBtn").anchoredPosition.x, 1);
    }

    [Fact]
    public void MainMenuWithAdsOffAndNothingOpenHidesGiftChallengeAndDaily()
    {
        // With ads off and the challenge closed, the gift button, challenge button and daily panel
        // are all hidden.
        Start(() =>
        {
            PlayerPrefs.SetString("LastLoginDate", Today);
            PlayerPrefs.SetString("DailyPanel", "false");
            PlayerPrefs.SetInt("IsOpenChallenge", 0);
        }, adsOn: false);
        Assert.False(Shown(Main + "Top/GiftBtn"));
        Assert.False(Shown(Main + "ChallengeBtn"));
        Assert.False(Shown(Main + "DailyPanel"));
    }

    [Fact]
    public void M2_NewDayOpensTheRewardsAndRestartsTheOnlineTime()
    {
        Start(() =>
        {
            // An older LastLoginDate counts as a new day. The start sets DailyPanel and every
            // DailyTimer flag back to "true", stores today's date and restarts the play time of
            // 500 from under a second.
            PlayerPrefs.SetString("LastLoginDate", "2020-01-01");
            PlayerPrefs.SetString("DailyPanel", "false");
            PlayerPrefs.SetString("DailyTimer25", "false");
            PlayerPrefs.SetFloat("GameTimerData", 500);
        });
        foreach (string key in new[] { "DailyPanel", "DailyTimer3", "DailyTimer7", "DailyTimer15", "DailyTimer25" })
        {
            Assert.Equal("true", PlayerPrefs.GetString(key));
        }
        Assert.Equal(Today, PlayerPrefs.GetString("LastLoginDate"));
        Assert.True(TimeManager.Instance.gameTimer < 1);
        Assert.True(Shown(Main + "DailyPanel"));
    }

    [Fact]
    public void SecondStartOnTheSameDayChangesNothing()
    {
        // On the same day, the saved flags and the play time of 500 are kept as they were.
        SameDay(() =>
        {
            PlayerPrefs.SetString("DailyTimer3", "false");
            PlayerPrefs.SetFloat("GameTimerData", 500);
        });
        Assert.Equal("false", PlayerPrefs.GetString("DailyPanel"));
        Assert.Equal("false", PlayerPrefs.GetString("DailyTimer3"));
        Assert.True(TimeManager.Instance.gameTimer >= 500);
    }

    [Fact]
    public void M3_SettingsMuteSoundAndMusicAndStayAfterARestart()
    {
        SameDay();
        Do("click " + Main + "Bottom/SettingBtn");
        Assert.True(Shown(Main + "SettingPanel/AudioBtn/OnImg"));
        // The settings are shared across panels: the hidden play and challenge panels' buttons
        // follow them too.
        Do("click " + Main + "SettingPanel/AudioBtn", "click " + Main + "SettingPanel/MusicBtn");
        Assert.True(Shown(Main + "SettingPanel/AudioBtn/OffImg"));
        Assert.False(Shown(Main + "SettingPanel/MusicBtn/OnImg"));
        Assert.True(Host.Find("Canvas/PlayPanel/AudioBtn/OffImg").activeSelf);
        Assert.False(Host.Find("Canvas/ChlgPlayPanel/MusicBtn/OnImg").activeSelf);
        int mark = Output.Length;
        // Nothing is logged as a sound on Back, since sound is now off.
        Do("click " + Main + "SettingPanel/BackBtn");
        Assert.False(Shown(Main + "SettingPanel"));
        Assert.DoesNotContain("sound:", Since(mark));

        mark = Output.Length;
        // After Restart the music is not started and both buttons still show off, so the settings
        // were saved. The play panel also opens with sound off.
        Restart();
        Assert.DoesNotContain("sound: AudioClip/Music", Since(mark));
        Do("click " + Main + "Bottom/SettingBtn");
        Assert.True(Shown(Main + "SettingPanel/AudioBtn/OffImg"));
        Assert.True(Shown(Main + "SettingPanel/MusicBtn/OffImg"));
        Do("click " + Main + "PlayBtn", "click Canvas/GetBallAndCoinPanel/Panel/Btn", "wait 0.6");
        Assert.False(Shown("Canvas/PlayPanel/AudioBtn/OnImg"));
    }

    [Fact]
    public void M4_GiftGivesTwoHundredCoinsThenWaitsAMinute()
    {
        SameDay(() => PlayerPrefs.SetInt("CoinNum", 10));
        // Claiming starts a one-minute wait, shown at once as 00:59. The 200 coins land within two
        // seconds, and a second click during the wait adds nothing.
        Do("click " + Main + "Top/GiftBtn");
        Assert.Equal("00:59", Text(Main + "Top/GiftBtn/timer"));
        Do("wait 2");
        Assert.Equal("210", Text(Main + "Top/CoinTxt"));
        Assert.Equal(210, PlayerPrefs.GetInt("CoinNum"));
        Do("click " + Main + "Top/GiftBtn", "wait 2");
        Assert.Equal("210", Text(Main + "Top/CoinTxt"));
        Assert.StartsWith("00:5", Text(Main + "Top/GiftBtn/timer"));

        // The wait survives a restart. When it ends, the timer text is cleared and the gift image
        // shows again.
        Restart();
        Assert.StartsWith("00:5", Text(Main + "Top/GiftBtn/timer"));
        Assert.False(Shown(Main + "Top/GiftBtn/Image"));
        Do("wait 60");
        Assert.Equal(string.Empty, Text(Main + "Top/GiftBtn/timer"));
        Assert.True(Shown(Main + "Top/GiftBtn/Image"));
    }

    [Fact]
    public void GiftWithoutAVideoSaysSoAndGivesNothing()
    {
        // Only LastLoginDate is set and there is no video. The click gives a toast, no coins and
        // no timer.
        Start(() => PlayerPrefs.SetString("LastLoginDate", Today), videoThere: false);
        Do("click " + Main + "Top/GiftBtn", "wait 2");
        Assert.Contains("showToast(暂无视频)", Output);
        Assert.Equal("0", Text(Main + "Top/CoinTxt"));
        Assert.Equal(string.Empty, Text(Main + "Top/GiftBtn/timer"));
    }

    [Fact]
    public void M5_RedeemCodesGiveCoinsOrHints()
    {
        // HINT is the saved value the redeem panel adds hints to.
        SameDay(() =>
        {
            PlayerPrefs.SetInt("CoinNum", 30);
            PlayerPrefs.SetInt("HINT", 2);
        });
        Do("click " + Main + "Bottom/RedeemBtn");
        Assert.Equal("30", Text(Main + "RedeemPanel/CoinTxt"));
        // An empty code and an unknown code each get their own tip and leave Panel2 hidden.
        Do("click " + Main + "RedeemPanel/Panel1/SubmitBtn");
        Assert.Equal("兑换码不能为空", Text(Main + "RedeemPanel/Tip"));
        Do("type " + Main + "RedeemPanel/Panel1/InputField NOPE", "click " + Main + "RedeemPanel/Panel1/SubmitBtn");
        Assert.Equal("无效的兑换码", Text(Main + "RedeemPanel/Tip"));
        Assert.False(Shown(Main + "RedeemPanel/Panel2"));

        // A valid code shows its reward in Panel2 at once. The coin text behind it and the saved
        // count catch up within a second, going from 30 to 230.
        Do("type " + Main + "RedeemPanel/Panel1/InputField HAPPY200", "click " + Main + "RedeemPanel/Panel1/SubmitBtn");
        Assert.Equal("200", Text(Main + "RedeemPanel/Panel2/CoinTxt"));
        Do("wait 1");
        Assert.Equal("230", Text(Main + "RedeemPanel/CoinTxt"));
        Assert.Equal(230, PlayerPrefs.GetInt("CoinNum"));
        Do("click " + Main + "RedeemPanel/Panel2/SureBtn");
        Assert.False(Shown(Main + "RedeemPanel"));

        Do("click " + Main + "Bottom/RedeemBtn", "type " + Main + "RedeemPanel/Panel1/InputField HINT3",
            "click " + Main + "RedeemPanel/Panel1/SubmitBtn");
        // HINT3 adds its 3 hints to the 2 already saved, giving 5.
        Assert.Equal("3", Text(Main + "RedeemPanel/Panel2/HintTxt"));
        Assert.Equal(5, PlayerPrefs.GetInt("HINT"));
        Do("click " + Main + "RedeemPanel/Panel2/SureBtn", "click " + Main + "Bottom/RedeemBtn", "click " + Main + "RedeemPanel/Panel1/CloseBtn");
        Assert.False(Shown(Main + "RedeemPanel"));
    }

    [Fact]
    public void M6_SkinShopOpensAfterTheScreenDarkensAndBackReturns()
    {
        SameDay();
        // The skin button first darkens the screen with Canvas/Mask. The shop replaces the main
        // panel only half a second later.
        Do("click " + Main + "Bottom/SkinBtn");
        Assert.True(Shown("Canvas/Mask"));
        Assert.False(Shown("Canvas/ShopPanel"));
        Do("wait 0.5");
        Assert.True(Shown("Canvas/ShopPanel"));
        Assert.False(Shown("Canvas/MainPanel"));
        Do("click Canvas/ShopPanel/Back");
        Assert.True(Shown("Canvas/MainPanel"));
        Assert.False(Shown("Canvas/ShopPanel"));
    }

    [Fact]
    public void M7_ShopFreeCoinsReachEveryCoinTextOncePerMinute()
    {
        SameDay(() => PlayerPrefs.SetInt("CoinNum", 5));
        // The free-coin video adds 200 to the 5 coins, and every coin text shows 205: the shop,
        // the main panel and the pass panel.
        Do("click " + Main + "Bottom/SkinBtn", "wait 0.6", "click Canvas/ShopPanel/CoinBtn",
            "click Canvas/ShopPanel/ShopCoinPanel/Panel1/VideoBtn", "wait 1");
        Assert.Contains("rewarded video watched", Output);
        Assert.Equal("205", Text("Canvas/ShopPanel/CoinTxt"));
        Assert.Equal("205", Text(Main + "Top/CoinTxt"));
        Assert.Equal("205", Text("Canvas/PassPanel/CoinTxt"));
        Assert.Equal(205, PlayerPrefs.GetInt("CoinNum"));
        // A one-minute wait then starts with its timer shown, and a second click during it pays
        // nothing.
        Assert.StartsWith("00:5", Text("Canvas/ShopPanel/ShopCoinPanel/Panel1/VideoBtn/FreeTimer/timer"));
        Assert.True(Shown("Canvas/ShopPanel/ShopCoinPanel/Panel1/VideoBtn/FreeTimer"));
        Do("click Canvas/ShopPanel/ShopCoinPanel/Panel1/VideoBtn", "wait 1");
        Assert.Equal(205, PlayerPrefs.GetInt("CoinNum"));
        Do("click Canvas/ShopPanel/ShopCoinPanel/Panel1/CloseBtn");
        Assert.False(Shown("Canvas/ShopPanel/ShopCoinPanel"));
    }

    [Fact]
    public void M8_AchievementsOpen()
    {
        SameDay();
        Do("click " + Main + "Bottom/AchievementBtn");
        Assert.True(Shown(Main + "AchievementPanel"));
    }

    [Fact]
    public void M9_DailyClaimPaysTheDaysCoins()
    {
        // With DailyDayNum at 2, day 2 is masked as taken and day 3 is marked as today.
        Start(() =>
        {
            PlayerPrefs.SetInt("DailyDayNum", 2);
            PlayerPrefs.SetInt("CoinNum", 1);
        });
        Assert.True(Shown(Daily + "Day/Day2/mask"));
        Assert.False(Shown(Daily + "Day/Day3/mask"));
        Assert.True(Shown(Daily + "Day/Day3/selec"));
        // OK pays day 3's 120 coins on top of the 1 saved. It moves DailyDayNum to 3 and masks day
        // 3.
        Do("click " + Daily + "OK", "wait 2");
        Assert.Equal("121", Text(Main + "DailyPanel/CoinTxt"));
        Assert.Equal(121, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(3, PlayerPrefs.GetInt("DailyDayNum"));
        Assert.True(Shown(Daily + "Day/Day3/mask"));

        // Once today's reward is taken, the other claim buttons and day slots give the
        // already-claimed toast and pay nothing. While the panel is open the top coin text is
        // hidden, and Back brings it back along with an interstitial.
        Do("click " + Daily + "Btn_Reward", "click " + Daily + "Day/Day3/bg", "click " + Daily + "Day/Day4/bg", "wait 2");
        Assert.Contains("showToast(今日已领取)", Output);
        Assert.Equal(121, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(3, PlayerPrefs.GetInt("DailyDayNum"));
        Assert.False(Shown(Main + "Top/CoinTxt"));
        Do("click " + Daily + "BackBtn");
        Assert.False(Shown(Main + "DailyPanel"));
        Assert.True(Shown(Main + "Top/CoinTxt"));
        Assert.Contains("ads: interstitial", Output);
    }

    [Fact]
    public void DailyTripleNeedsAVideoAndTheWeekStartsAgainAfterDaySeven()
    {
        // After day 7 the week starts again, so day 1 is today. Without a video, the triple claim
        // gives a toast and pays nothing.
        Start(() => PlayerPrefs.SetInt("DailyDayNum", 7), videoThere: false);
        Assert.True(Shown(Daily + "Day/Day1/selec"));
        Assert.False(Shown(Daily + "Day/Day7/mask"));
        Do("click " + Daily + "Btn_TripleReward", "wait 2");
        Assert.Contains("showToast(暂无广告)", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("CoinNum"));

        TJSDK.SdkSettings.adAvailable = true;
        // Once an ad is available, the triple claim pays 150, three times day 1's 50, and stores
        // DailyDayNum as 1.
        Do("click " + Daily + "Btn_TripleReward", "wait 2");
        Assert.Equal(150, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("DailyDayNum"));
    }

    [Fact]
    public void DailyTodaysSlotPaysAndOtherSlotsDoNot()
    {
        Start();
        // On a fresh start day 1 is today. Day 2's slot pays nothing, and day 1's pays 50, masks
        // the slot and sets DailyPanel to "false".
        Do("click " + Daily + "Day/Day2/bg", "wait 2");
        Assert.Equal(0, PlayerPrefs.GetInt("CoinNum"));
        Do("click " + Daily + "Day/Day1/bg", "wait 2");
        Assert.Equal(50, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal("false", PlayerPrefs.GetString("DailyPanel"));
        Assert.True(Shown(Daily + "Day/Day1/mask"));
    }

    [Fact]
    public void M10_OnlineTimeRewardsPayOnceAfterTheirTime()
    {
        // Play time starts at 178 s, so a click on the three-minute reward pays nothing yet. Two
        // seconds later the time has passed 180: the text reads 03:0 followed by a digit, the
        // slider shows 181 of 1500 s and Sec3 is true.
        Start(() =>
        {
            PlayerPrefs.SetString("LastLoginDate", Today);
            PlayerPrefs.SetString("DailyPanel", "true");
            PlayerPrefs.SetString("DailyTimer3", "true");
            PlayerPrefs.SetString("DailyTimer7", "true");
            PlayerPrefs.SetFloat("GameTimerData", 178);
        });
        Do("click " + Daily + "Time/3", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetInt("CoinNum"));
        Do("wait 2");
        Assert.StartsWith("在线时间 : 03:0", Text(Daily + "Text"));
        Assert.Equal(181f / 1500, Get<Slider>(Daily + "Time/Slider").value, 2);
        Assert.True(TimeManager.Instance.Sec3);
        // Claiming pays 50 and clears Sec3. A second click on 3, or a click on 7, which is not yet
        // due, pays nothing more.
        Do("click " + Daily + "Time/3", "wait 2");
        Assert.Equal(50, PlayerPrefs.GetInt("CoinNum"));
        Assert.False(TimeManager.Instance.Sec3);
        Do("click " + Daily + "Time/3", "click " + Daily + "Time/7", "wait 2");
        Assert.Equal(50, PlayerPrefs.GetInt("CoinNum"));
    }

    [Fact]
    public void M11_PlayGoesThroughTheRewardPanelAndLoadsTheCurrentLevel()
    {
        // The last of the ten levels still loads.
        SameDay(() => PlayerPrefs.SetInt("CurrentLevel", 10));
        Do("click " + Main + "PlayBtn");
        Assert.True(Shown("Canvas/GetBallAndCoinPanel/Panel"));
        Do("click Canvas/GetBallAndCoinPanel/Panel/Btn", "wait 0.6");
        Assert.False(Shown("Canvas/GetBallAndCoinPanel/Panel"));
        Assert.True(Shown("Canvas/PlayPanel"));
        Assert.True(Shown("GameFacade/Level10(Clone)"));
        // Starting a level logs an analytics level start named after its number.
        Assert.Contains("analytics: level start level.10", Output);
    }

    [Fact]
    public void PlayWithAdsOffStartsAtOnceAndPastTheLastLevelOpensTheChapters()
    {
        // With ads off, Play skips the reward panel. CurrentLevel 11, one past the tenth level,
        // opens the chapter panel instead of a level.
        Start(() =>
        {
            PlayerPrefs.SetString("LastLoginDate", Today);
            PlayerPrefs.SetString("DailyPanel", "false");
            PlayerPrefs.SetInt("CurrentLevel", 11);
        }, adsOn: false);
        Do("click " + Main + "PlayBtn", "wait 0.6");
        Assert.False(Shown("Canvas/GetBallAndCoinPanel/Panel"));
        Assert.True(Shown("Canvas/ChapterPanel"));
        Assert.False(Shown("Canvas/PlayPanel"));
    }

    [Fact]
    public void M12_SelectLevelOpensTheChapters()
    {
        SameDay();
        Do("click " + Main + "SelectLevel", "wait 0.3");
        Assert.True(Shown("Canvas/ChapterPanel"));
    }

    [Fact]
    public void M13_ChallengeLoadsTheHitHeadLevel()
    {
        SameDay(() =>
        {
            PlayerPrefs.SetInt("IsOpenChallenge", 1);
            PlayerPrefs.SetInt("ChallengeCurLevel2", 2);
        });
        // With the challenge open, the challenge button loads level 2 of the challenge as saved,
        // of type hithead, in its own play panel.
        Do("click " + Main + "ChallengeBtn", "click Canvas/GetBallAndCoinPanel/Panel/Btn", "wait 0.6");
        Assert.True(Shown("Canvas/ChlgPlayPanel"));
        Assert.Equal(ChallengeType.hithead, GameFacade.Instance.chlgPlayPanel.challengeType);
        Assert.True(Shown("GameFacade/Challenge2(Clone)"));
    }

    [Fact]
    public void M14_DrawingModeLoadsTheGameScene()
    {
        SameDay();
        Do("click " + Main + "HappyGlassModeBtn");
        Assert.True(Shown("Canvas/GetCoinPanel/Panel"));
        Do("click Canvas/GetCoinPanel/Panel/Btn");
        Assert.True(Shown("Canvas/LevelUI"));
        // The drawing mode is a separate scene: the main panel is gone once its level UI shows.
        Assert.Null(Host.Find("Canvas/MainPanel"));
    }

    [Fact]
    public void M15_ThemeTrialCountsDownAndGivesThePreviousSkinBack()
    {
        const string Themes = "Canvas/ShopPanel/Rect/Content/ThemeRect/Themes/";
        SameDay(() => PlayerPrefs.SetInt("ThemeIndex", 2));
        LevelManager levelMng = GameFacade.Instance.LevelMng;
        levelMng.themePreviousIndex = 2;
        // SetPreviousTheme(1) puts theme 1 on trial with theme 2 to go back to. The 65-second
        // timer shows unpadded minutes and seconds, 1:4 after 0.1 s.
        levelMng.SetPreviousTheme(1);
        TimeItem item = new TimeItem { Name = "ThemeTimer", StartDateTime = DateTime.Now, TargetCoinDateTime = DateTime.Now.AddSeconds(65) };
        TimeManager.Instance.CreateTimer(item, Get<Text>(Themes + "Sky/timer"));
        Do("wait 0.1");
        Assert.Equal("1:4", Text(Themes + "Sky/timer"));
        // The trial's end is saved under ThemeTime, so it outlives a restart.
        Assert.True(PlayerPrefs.HasKey("ThemeTime"));

        PlayerPrefs.SetString("themePreviousIndex", "2");
        // After the restart, theme 1 is still in use and its timer is shown. When the 65 s run
        // out, theme 2 returns, is saved as ThemeIndex and is marked as in use in the shop.
        Restart();
        levelMng = GameFacade.Instance.LevelMng;
        Assert.Equal(1, levelMng.themeIndex);
        Assert.True(Host.Find(Themes + "Sky/timer").activeSelf);
        Do("wait 65");
        Assert.False(Host.Find(Themes + "Sky/timer").activeSelf);
        Assert.Equal(2, levelMng.themeIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("ThemeIndex"));
        Assert.True(Host.Find(Themes + "Sky/SelectedImg").activeSelf);
        Assert.True(Host.Find(Themes + "Night/UsingImg").activeSelf);
        Assert.False(Host.Find(Themes + "Night/CoinImg").activeSelf);

        // A trial that ends while the player is in the drawing mode ends on the return.
        levelMng.SetPreviousTheme(1);
        TimeManager.Instance.CreateTimer(item, Get<Text>(Themes + "Sky/timer"));
        Do("click " + Main + "HappyGlassModeBtn", "click Canvas/GetCoinPanel/Panel/Btn", "wait 1");
        // ThemeTime is moved into the past, in the format yyyy-M-d H:m:s, while the drawing mode
        // is open. Returning with Escape finds the trial over and brings theme 2 back.
        PlayerPrefs.SetString("ThemeTime", DateTime.Now.AddSeconds(-1).ToString("yyyy-M-d H:m:s"));
        Do("key Escape", "wait 1");
        Assert.True(Host.Find(Themes + "Night/UsingImg").activeSelf);
        Assert.False(Host.Find(Themes + "Sky/timer").activeSelf);
        Assert.Equal(2, GameFacade.Instance.LevelMng.themeIndex);
    }

    [Fact]
    public void BallTrialEndsWithTheSavedBallAndTimersAreClearedAndFlagged()
    {
        const string Ball = "Canvas/ShopPanel/Rect/Content/BallRect/Rect/";
        // The saved ballPreviousIndex of 0 is the ball to go back to. A two-second trial of ball 1
        // ends with ball 0 in use and saved as BallIndex.
        SameDay(() => PlayerPrefs.SetString("ballPreviousIndex", "0"));
        LevelManager levelMng = GameFacade.Instance.LevelMng;
        levelMng.ballPreviousIndex = 0;
        levelMng.SetBallSkin(1);
        TimeItem item = new TimeItem { Name = "BallTimer", StartDateTime = DateTime.Now, TargetCoinDateTime = DateTime.Now.AddSeconds(2) };
        TimeManager.Instance.CreateTimer(item, Get<Text>(Ball + "BallImg (1)/Btn/timer"));
        Do("wait 2.1");
        Assert.Equal(0, levelMng.ballIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("BallIndex"));
        Assert.True(Host.Find(Ball + "BallImg (1)/Btn/SelectedImg").activeSelf);
        Assert.True(Host.Find(Ball + "BallImg (0)/Btn/UsingImg").activeSelf);

        // After ClearTimer, CanTimer reads false for TrialFlag until SetTimerState stores "True"
        // for it.
        TimeManager.Instance.ClearTimer(item);
        Assert.False(TimeManager.Instance.CanTimer("TrialFlag"));
        TimeManager.Instance.SetTimerState("TrialFlag", bool.TrueString);
        Assert.True(TimeManager.Instance.CanTimer("TrialFlag"));
    }

    [Fact]
    public void M16_PlayTimeCountsEverywhereAndIsSavedOnLeavingAndFocus()
    {
        SameDay(() => PlayerPrefs.SetFloat("GameTimerData", 100));
        // Play time is saved as soon as the drawing mode loads: after 0.02 s the saved value is
        // already above 100.
        Do("click " + Main + "HappyGlassModeBtn", "click Canvas/GetCoinPanel/Panel/Btn", "wait 0.02");
        Assert.True(PlayerPrefs.GetFloat("GameTimerData") > 100);
        float left = PlayerPrefs.GetFloat("GameTimerData");
        // gameTimer keeps counting in that scene. Losing focus saves it, and regaining focus reads
        // the saved value back, so the 42 written in between replaces it.
        Do("wait 5");
        Assert.Equal(left + 5, TimeManager.Instance.gameTimer, 1);
        EngineHost.Focus(false);
        Assert.Equal(left + 5, PlayerPrefs.GetFloat("GameTimerData"), 1);
        PlayerPrefs.SetFloat("GameTimerData", 42);
        EngineHost.Focus(true);
        Assert.Equal(42, TimeManager.Instance.gameTimer, 1);
    }
}
