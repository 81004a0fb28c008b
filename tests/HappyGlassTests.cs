/*
 * Drives the drawing mode of the game end to end through the Play helpers. Each test starts the
 * game with Start, sends scripted steps such as clicks, drags, key presses and waits through Do,
 * and then checks on-screen text, which objects are shown, saved PlayerPrefs and the log in
 * Output. EnterGame reaches the level screen the way a player does, and Win opens the Finish panel
 * directly. Some tests set static fields before acting, such as the lucky and check counters,
 * UnityEngine.Random.source or TJSDK.SdkSettings.adAvailable. A mark taken from Output.Length and
 * read back with Since(mark) limits a log check to what was written after that point.
 */
using System;
using System.Linq;
using HappyGlass;
using HappyGlass.Albeza;
using HappyGlass.Water;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class HappyGlassTests
{
    private const string UI = "Canvas/LevelUI/";

    /// <summary>Numbers in a given order, for the lucky wheel.</summary>
    private class Numbers : System.Random
    {
        /// <summary>
        /// The draws handed out in order. At least one value is needed, because an empty array
        /// makes next % values.Length divide by zero.
        /// </summary>
        private readonly double[] values;
        private int next;

        public Numbers(params double[] values)
        {
            this.values = values;
        }

        public override double NextDouble()
        {
            // The modulo wraps back to the start once every value has been used. With (0.30, 0.5)
            // the calls give 0.30, 0.5, 0.30 and so on. The lucky-wheel tests put the slot draw
            // first.
            return values[next++ % values.Length];
        }
    }

    // The mode as a user reaches it: from the main menu through the reward panel.
    private static void EnterGame(Action prefs = null, bool videoThere = true, string wait = "wait 1")
    {
        // LastLoginDate set to Today together with DailyPanel "false" keeps the daily reward panel
        // shut on the main menu. prefs runs after these two, so a caller can override them or add
        // its own values.
        Start(() =>
        {
            PlayerPrefs.SetString("LastLoginDate", Today);
            PlayerPrefs.SetString("DailyPanel", "false");
            prefs?.Invoke();
        }, videoThere: videoThere);
        // The first click picks the mode and the second accepts its reward panel. The last step,
        // one second unless given, lets the level scene load and fade in before the test looks. H9
        // passes a short wait so it can catch the fade part way through.
        Do("click Canvas/MainPanel/HappyGlassModeBtn", "click Canvas/GetCoinPanel/Panel/Btn", wait);
    }

    private static int Stars(string path)
    {
        // Counts how many of Star1, Star2 and Star3 under path are shown, so the result is always
        // 0 to 3.
        return Enumerable.Range(1, 3).Count(i => Shown(path + "Star" + i));
    }

    // The level is won: its logic is not in the files, so the Finish panel is shown as it would show it.
    private static FinishManager Win()
    {
        Host.Find("Canvas/Finish").SetActive(true);
        // Returns the panel's FinishManager so a test can call it directly, as
        // LastLevelGreysNextAndGoesNoFurther does with NextLevel.
        return Get<FinishManager>("Canvas/Finish");
    }

    [Fact]
    public void H1_LevelScreenShowsTheLevelInkHintCountAndEffects()
    {
        EnterGame();
        Assert.Equal("关 卡  1", Text(UI + "LevelText"));
        // Opening the level screen logs a banner request. H2 checks that changing the level does
        // not log another.
        Assert.Contains("ads: banner 游戏内", Output);
        Assert.Equal("100%", Text(UI + "Ink/Percent"));
        // One line drawn from y 200 to y 560 uses a quarter of the ink. The slider drops to 15 and
        // the label to 75%, which is still enough for all three stars.
        Do("drag 360 200 360 560");
        Assert.Equal(15f, Get<Slider>(UI + "Ink").value, 0);
        Assert.Equal("75%", Text(UI + "Ink/Percent"));
        Assert.Equal(3, Stars(UI + "Ink/Stars/"));

        LevelUIManager ui = LevelUIManager.Instance;
        // The cooldown mask is about half full (0.5 to one decimal) at 2.5 s. It is hidden once
        // 5.1 s have passed in all.
        ui.ShowHintCD();
        Do("wait 2.5");
        Assert.True(Shown(UI + "Hint/CDMask"));
        Assert.Equal(0.5f, Get<Image>(UI + "Hint/CDMask").fillAmount, 1);
        Do("wait 2.6");
        Assert.False(Shown(UI + "Hint/CDMask"));

        // ShowCount is a coroutine, so it has to go through StartCoroutine. It shows 3 at once,
        // counts down one a second and reads 0 after three seconds.
        ui.StartCoroutine(ui.ShowCount());
        Assert.Equal("3", Text(UI + "Count/Text"));
        Do("wait 1");
        Assert.Equal("2", Text(UI + "Count/Text"));
        Do("wait 2");
        Assert.Equal("0", Text(UI + "Count/Text"));

        // CreateEffect puts a Fireworks instance under the given transform, so here it is found as
        // a clone child of Canvas/Coin.
        ui.CreateEffect(Host.Find("Canvas/Coin").transform);
        Assert.True(Shown("Canvas/Coin/Fireworks(Clone)"));
    }

    [Fact]
    public void StarsFallBelowTwoThirdsAndOneThirdOfTheInkButNeverToNone()
    {
        EnterGame();
        // The drags add up, because each one draws a further line. The first pair of checks
        // straddles the point where two thirds of the ink is left, and the second pair straddles
        // one third.
        Do("drag 360 100 360 570");
        Assert.Equal(3, Stars(UI + "Ink/Stars/"));
        Do("drag 360 570 360 610");
        Assert.Equal(2, Stars(UI + "Ink/Stars/"));
        // LevelData.currentStarNum follows the stars shown on screen.
        Assert.Equal(2, LevelData.Instance.currentStarNum);
        Do("drag 360 100 360 530");
        Assert.Equal(2, Stars(UI + "Ink/Stars/"));
        Do("drag 360 530 360 570");
        Assert.Equal(1, Stars(UI + "Ink/Stars/"));
        // This long drag empties the ink to 0%, yet one star stays shown, so the star count never
        // goes below 1.
        Do("drag 360 100 360 1200");
        Assert.Equal(1, Stars(UI + "Ink/Stars/"));
        Assert.Equal("0%", Text(UI + "Ink/Percent"));
    }

    [Fact]
    public void H2_LevelNavigationChangesTheLevelAndLeaves()
    {
        EnterGame();
        int mark = Output.Length;
        Do("click " + UI + "Next", "wait 0.5");
        Assert.Equal("关 卡  2", Text(UI + "LevelText"));
        Assert.DoesNotContain("ads: banner", Since(mark));
        Do("click " + UI + "Pre", "wait 0.5");
        Assert.Equal("关 卡  1", Text(UI + "LevelText"));

        // Restart counts as a failure. WaterFactory.failCount goes up by one and RateRestartCount
        // is saved as 1, while the level stays at 1.
        int fails = WaterFactory.failCount;
        Do("click " + UI + "Restart", "wait 0.5");
        Assert.Equal(fails + 1, WaterFactory.failCount);
        Assert.Equal(1, PlayerPrefs.GetInt("RateRestartCount"));
        Assert.Equal("关 卡  1", Text(UI + "LevelText"));

        // Escape and the Home button both lead back to the main menu. LevelChoose leaves the
        // scene, so no Canvas is left to find.
        Do("key Escape", "wait 0.5");
        Assert.True(Shown("Canvas/MainPanel"));
        Do("click Canvas/MainPanel/HappyGlassModeBtn", "click Canvas/GetCoinPanel/Panel/Btn", "click " + UI + "Home", "wait 0.5");
        Assert.True(Shown("Canvas/MainPanel"));
        Do("click Canvas/MainPanel/HappyGlassModeBtn", "click Canvas/GetCoinPanel/Panel/Btn", "click " + UI + "LevelChoose");
        Assert.Null(Host.Find("Canvas"));
    }

    [Fact]
    public void H3_FinishShowsTheLevelStarsLuckyAndNext()
    {
        EnterGame();
        // With countToShowLuckRoll at 1 and checkTime at 2, this finish shows the Lucky button and
        // an interstitial. checkTime ends at 4 afterwards.
        FinishManager.countToShowLuckRoll = 1;
        WaterFactory.checkTime = 2;
        Win();
        Do("wait 0.1");
        Assert.Equal("关 卡  1", Text("Canvas/Finish/LevelText"));
        // The stars and buttons come up over time. By four seconds every one of them is shown.
        Do("wait 4");
        Assert.Equal(3, Stars("Canvas/Finish/Stars/"));
        Assert.True(Shown("Canvas/Finish/Complete"));
        Assert.True(Shown("Canvas/Finish/Lucky"));
        Assert.True(Shown("Canvas/Finish/Next"));
        Assert.Contains("ads: interstitial", Output);
        Assert.Equal(4, WaterFactory.checkTime);
        Assert.Equal(1, PlayerPrefs.GetInt("RateLevelCount"));
        // Next hides the Finish panel and loads level 2.
        Do("click Canvas/Finish/Next", "wait 0.5");
        Assert.Equal("关 卡  2", Text(UI + "LevelText"));
        Assert.False(Shown("Canvas/Finish"));
    }

    [Fact]
    public void FinishShowsLuckyEverySecondAndAnInterstitialEveryThirdTimeAndLeaves()
    {
        EnterGame();
        // With both counters at 0, the finish shows neither the Lucky button nor an interstitial.
        // The Restart button on the panel then brings one up, and Shop leaves the scene.
        FinishManager.countToShowLuckRoll = 0;
        WaterFactory.checkTime = 0;
        int mark = Output.Length;
        Win();
        Do("wait 4");
        Assert.False(Shown("Canvas/Finish/Lucky"));
        Assert.DoesNotContain("ads: interstitial", Since(mark));

        Do("click Canvas/Finish/Buttons/Restart", "wait 0.5");
        Assert.Contains("ads: interstitial", Since(mark));
        Assert.True(Shown(UI + "LevelText"));
        Win();
        Do("click Canvas/Finish/Buttons/Shop", "wait 0.5");
        Assert.Null(Host.Find("Canvas"));
    }

    [Fact]
    public void LastLevelGreysNextAndGoesNoFurther()
    {
        EnterGame();
        // Level 449 is handled as the last one. Next is disabled and tinted to a red of 0.75, and
        // calling NextLevel directly leaves the level where it was.
        LevelData.Instance.currentLevel = 449;
        FinishManager finish = Win();
        Do("wait 0.1");
        Assert.False(Get<Button>("Canvas/Finish/Next").enabled);
        Assert.Equal(0.75f, Get<Image>("Canvas/Finish/Next").color.r, 2);
        finish.NextLevel();
        Assert.Equal(449, LevelData.Instance.currentLevel);
    }

    [Fact]
    public void H4_LuckyWheelSpinsToADrawnSlotAndPaysOnce()
    {
        EnterGame();
        FinishManager.countToShowLuckRoll = 1;
        Win();
        Do("wait 4");
        // The source is set only after the Finish panel is up, so the wheel's draws come from it.
        // A first draw of 0.30 lands on the 100-coin prize.
        UnityEngine.Random.source = new Numbers(0.30, 0.5);
        int coins = PlayerPrefs.GetInt("CoinNum");
        // Lucky plays a rewarded video first. The result text names the prize as soon as the panel
        // opens.
        Do("click Canvas/Finish/Lucky");
        Assert.Contains("rewarded video watched", Output);
        Assert.Equal("恭喜你获得100金币", Text("Canvas/LuckyRoll/Panel/Result"));
        // Closing the panel does not pay at once. At 6.6 s the coin reward is showing but the
        // count is unchanged. About 1.5 s later the 100 coins are added, the zd1 event is logged
        // and both the panel and the Lucky button are hidden.
        Do("click Canvas/LuckyRoll/Panel/Close", "wait 6.6");
        Assert.True(Shown("Canvas/LuckyRoll/Panel/Reward/Coin"));
        Assert.Equal(coins, PlayerPrefs.GetInt("CoinNum"));
        Do("wait 1.5");
        Assert.Equal(coins + 100, PlayerPrefs.GetInt("CoinNum"));
        Assert.Contains("analytics: event zd1", Output);
        Assert.False(Shown("Canvas/LuckyRoll/Panel"));
        Assert.False(Shown("Canvas/Finish/Lucky"));
    }

    [Fact]
    public void LuckyWheelWeightsAtTheirBoundariesAndNoVideo()
    {
        EnterGame();
        LuckyRoll roll = Get<LuckyRoll>("Canvas/LuckyRoll");
        string[] expected = { "25金币", "100金币", "1个提示", "50金币", "1个提示", "25金币" };
        // The draws sit just below and exactly on 0.30, 0.50 and 1.0, and the expected prizes show
        // the slot changing at each of these points. A draw of 1.0, which a System.Random never
        // returns, gives 25 coins.
        double[] draws = { 0.2999, 0.30, 0.4999, 0.50, 0.9999, 1.0 };
        for (int i = 0; i < draws.Length; i++)
        {
            UnityEngine.Random.source = new Numbers(draws[i], 0.5);
            roll.OpenPanel();
            Assert.Equal("恭喜你获得" + expected[i], Text("Canvas/LuckyRoll/Panel/Result"));
            // Eight seconds lets each spin finish and pay before the next one opens.
            Do("wait 8");
        }
        // Two of the six draws give a hint, so HintNum ends at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("HintNum"));

        // With no ad available, OpenPanel shows the no-ad toast.
        TJSDK.SdkSettings.adAvailable = false;
        roll.OpenPanel();
        Assert.Contains("showToast(暂无广告)", Output);
    }

    [Fact]
    public void H5_VipRewardPaysOnceADay()
    {
        EnterGame(() =>
        {
            // A 7-day card bought two days ago, as a purchase saves it.
            PlayerPrefs.SetInt("VipType", 7);
            PlayerPrefs.SetString("StartTime", DateTime.Now.AddDays(-2).ToString());
            PlayerPrefs.SetInt("CoinNum", 10);
        });
        Do("click Canvas/VipBtn");
        // A 7-day card offers 150 coins and 1 hint, while no card offers 100 coins (see the next
        // test). Claiming adds 150 to the 10 coins and swaps Get for AlreadyGet, and reopening the
        // panel keeps Get hidden.
        Assert.Equal("X 150", Text("Canvas/Vip/Panel/Coin"));
        Assert.Equal("X 1", Text("Canvas/Vip/Panel/Hint"));
        Do("click Canvas/Vip/Panel/Get");
        Assert.Equal(160, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("HintNum"));
        Assert.False(Shown("Canvas/Vip/Panel/Get"));
        Assert.True(Shown("Canvas/Vip/Panel/AlreadyGet"));
        Do("click Canvas/Vip/Panel/Close", "click Canvas/VipBtn");
        Assert.False(Shown("Canvas/Vip/Panel/Get"));
    }

    [Fact]
    public void VipAmountsDayRulesAndEnd()
    {
        EnterGame(() => PlayerPrefs.SetInt("CoinNum", 10));
        Do("click Canvas/VipBtn");
        // Without a card, the panel offers 100 coins, but Get only closes it and pays nothing.
        Assert.Equal("X 100", Text("Canvas/Vip/Panel/Coin"));
        Do("click Canvas/Vip/Panel/Get");
        Assert.False(Shown("Canvas/Vip/Panel"));
        Assert.Equal(10, PlayerPrefs.GetInt("CoinNum"));
        CoinData data = CoinData.Instance;
        // A 30-day card, here on its 29th day, offers 180 coins.
        PlayerPrefs.SetInt("VipType", 30);
        data.StartTime = DateTime.Now.AddDays(-29);
        Do("click Canvas/VipBtn");
        Assert.Equal("X 180", Text("Canvas/Vip/Panel/Coin"));

        // The daily award is not due 23 hours after the last one, and is due after 25.
        data.LastGetAwardTime = DateTime.Now.AddHours(-23);
        Assert.False(data.CanGetVipDailyAward);
        data.LastGetAwardTime = DateTime.Now.AddHours(-25);
        Assert.True(data.CanGetVipDailyAward);
        // Past its 30 days, the card is over when the panel opens.
        data.StartTime = DateTime.Now.AddDays(-31);
        Do("click Canvas/VipBtn");
        // Opening the panel once the card is over deletes VipType and LastGetAwardTime, and the
        // offer falls back to 100.
        Assert.Equal("X 100", Text("Canvas/Vip/Panel/Coin"));
        Assert.False(PlayerPrefs.HasKey("VipType"));
        Assert.False(PlayerPrefs.HasKey("LastGetAwardTime"));
    }

    [Fact]
    public void H6_CoinShopPaysThroughTheSdk()
    {
        EnterGame(() => PlayerPrefs.SetInt("CoinNum", 10));
        bool? answer = null;
        // ShowPanel takes a callback that is told whether the purchase succeeded.
        BuyCoin.Instance.ShowPanel(ok => answer = ok);
        // With no reply queued, the logged pay call for item 3 fails. The test sees a failure
        // toast, false passed to the callback and no coins added.
        Do("click Canvas/BuyCoin/Panel/Item3/Buy", "wait 0.1");
        Assert.Contains("android: currentActivity.pay(10, 1500金币, 购买1500金币)", Output);
        Assert.Contains("showToast(购买失败)", Output);
        Assert.False(answer);
        Assert.Equal(10, PlayerPrefs.GetInt("CoinNum"));

        answer = null;
        // AnswerNextPay sets the reply for the next pay call. The reply 0|order7 makes the Item0
        // purchase succeed.
        AndroidJavaObject.AnswerNextPay("0|order7");
        BuyCoin.Instance.ShowPanel(ok => answer = ok);
        Do("click Canvas/BuyCoin/Panel/Item0/Buy", "wait 0.5");
        // The reward comes late. Nothing has changed at 0.5 s, and by 1 s there are 600 more
        // coins, 4 hints and Water3 set to 1.
        Assert.Equal(10, PlayerPrefs.GetInt("CoinNum"));
        Do("wait 0.5");
        Assert.Equal(610, PlayerPrefs.GetInt("CoinNum"));
        Assert.Equal(4, PlayerPrefs.GetInt("HintNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("Water3"));
        Assert.True(answer);
        Assert.False(Shown("Canvas/BuyCoin/Panel"));
        // After the purchase, Item0 has been removed from the panel and Item5 is active.
        Assert.Null(Host.Find("Canvas/BuyCoin/Panel/Item0"));
        Assert.True(Host.Find("Canvas/BuyCoin/Panel/Item5").activeSelf);
    }

    [Fact]
    public void H7_CoinAndHintLabelsFollowCoinData()
    {
        EnterGame(() => PlayerPrefs.SetInt("CoinNum", 100));
        Assert.Equal("100", Text("Canvas/Coin/Num"));
        int mark = Output.Length;
        // The label does not jump to the new count. At 0.5 s it shows a value strictly between 100
        // and 200, and by 1.1 s it shows 200, with the coin sound played and the count saved.
        CoinData.Instance.currentCoinNum = 200;
        Do("wait 0.5");
        int shown = int.Parse(Text("Canvas/Coin/Num"));
        Assert.InRange(shown, 101, 199);
        Do("wait 0.6");
        Assert.Equal("200", Text("Canvas/Coin/Num"));
        Assert.Contains("sound: Sound/Coin", Since(mark));
        Assert.Equal(200, PlayerPrefs.GetInt("CoinNum"));

        // The hint label and its saved value update at once, with no wait.
        CoinData.Instance.hintNum = 5;
        Assert.Equal("5", Text("Canvas/Hint/Num"));
        Assert.Equal(5, PlayerPrefs.GetInt("HintNum"));
        // PayType is clamped: 3 reads back as 2, while 0 stays 0.
        CoinData.Instance.PayType = 3;
        Assert.Equal(2, CoinData.Instance.PayType);
        CoinData.Instance.PayType = 0;
        Assert.Equal(0, CoinData.Instance.PayType);
        // OverTime is StartTime plus as many days as VipType holds, 7 here.
        PlayerPrefs.SetInt("VipType", 7);
        DateTime start = new DateTime(2026, 3, 1, 8, 0, 0);
        CoinData.Instance.StartTime = start;
        Assert.Equal(start.AddDays(7), CoinData.Instance.OverTime);
    }

    [Fact]
    public void H8_GiftCodePanelOpensClosesAndKeepsItsFlags()
    {
        EnterGame();
        Duihuanma gift = Get<Duihuanma>("Canvas/Duihuanma");
        // Opening the panel clears the tip text set here.
        gift.TipText.text = "old";
        Do("click Canvas/GiftBtn");
        Assert.True(Shown("Canvas/Duihuanma/Panel"));
        Assert.Equal(string.Empty, Text("Canvas/Duihuanma/Panel/Tip"));
        int mark = Output.Length;
        // Back closes the panel, shows an interstitial and returns to the level screen.
        Do("click Canvas/Duihuanma/Panel/Back", "wait 0.5");
        Assert.False(Shown("Canvas/Duihuanma/Panel"));
        Assert.Contains("ads: interstitial", Since(mark));
        Assert.True(Shown(UI + "LevelText"));

        // IntParse trims spaces and gives 0 for abc. For null it gives the second argument, 5.
        Assert.Equal(42, Duihuanma.IntParse(" 42 "));
        Assert.Equal(0, Duihuanma.IntParse("abc"));
        Assert.Equal(5, Duihuanma.IntParse(null, 5));
        // With both of these set, Back leaves the scene instead of returning to the level. After
        // Restart the 4-hint flag is still set and the 500-coin flag is not.
        Duihuanma.HasGive_4_HintGift = true;
        gift.isGet = true;
        Do("click Canvas/GiftBtn", "click Canvas/Duihuanma/Panel/Back", "wait 0.5");
        Assert.Null(Host.Find("Canvas"));
        Restart();
        Assert.True(Duihuanma.HasGive_4_HintGift);
        Assert.False(Duihuanma.HasGive_500_CoinGift);
    }

    [Fact]
    public void H9_ScenesFadeInAndJumpSceneFadesOutFirst()
    {
        // A 0.02 s wait catches the fade-in at its start, with the mask shown fully opaque. The
        // mask is gone by 0.92 s.
        EnterGame(wait: "wait 0.02");
        Assert.True(Shown("Canvas/Fade/Mask"));
        Assert.Equal(1f, Get<Image>("Canvas/Fade/Mask").color.a, 2);
        Do("wait 0.9");
        Assert.False(Shown("Canvas/Fade/Mask"));
        // JumpScene over 1 s fades out before it loads. At 0.4 s the mask alpha is between 0.5 and
        // 0.99 and the level is still there, and by 0.6 s the scene has changed.
        FadeManager.Instance.JumpScene("Level", 1f);
        Do("wait 0.4");
        Assert.InRange(Get<Image>("Canvas/Fade/Mask").color.a, 0.5f, 0.99f);
        Assert.True(Shown(UI + "LevelText"));
        Do("wait 0.2");
        Assert.Null(Host.Find("Canvas"));
    }

    [Fact]
    public void H10_AdCoolDownEndsAfterItsMinutesHoweverLongAgo()
    {
        Start();
        AdsTimeManager ads = AdsTimeManager.Instance;
        // CdOver is true for a key that was never set. SetTimer stores the current time, so the
        // 10-minute cooldown is running. Nine minutes ago is still inside it, 65 minutes ago is
        // past it, and that last check also deletes the key.
        Assert.True(ads.CdOver("TestCD", 10));
        ads.SetTimer("TestCD");
        Assert.False(ads.CdOver("TestCD", 10));
        PlayerPrefs.SetString("TestCD", DateTime.Now.AddMinutes(-9).ToString());
        Assert.False(ads.CdOver("TestCD", 10));
        PlayerPrefs.SetString("TestCD", DateTime.Now.AddMinutes(-65).ToString());
        Assert.True(ads.CdOver("TestCD", 10));
        Assert.False(PlayerPrefs.HasKey("TestCD"));
    }

    [Fact]
    public void H11_ConveyorMovesBodiesAndLoopsItsSegments()
    {
        Start();
        // The belt stays inactive until its edges and segment are wired, and is then switched on.
        // With the Left direction, the left edge collider ends up enabled and the right one
        // disabled.
        GameObject belt = new GameObject("Belt");
        belt.SetActive(false);
        Conveyor conveyor = belt.AddComponent<Conveyor>();
        conveyor.dir = Conveyor.Direction.Left;
        conveyor.left = MainScene.Node(belt.transform, "LeftEdge");
        conveyor.right = MainScene.Node(belt.transform, "RightEdge");
        conveyor.left.AddComponent<EdgeCollider2D>();
        conveyor.right.AddComponent<EdgeCollider2D>();
        conveyor.left.transform.localPosition = new Vector3(-5, 0, 0);
        conveyor.right.transform.localPosition = new Vector3(5, 0, 0);
        ConveyorItem segment = MainScene.Add<ConveyorItem>(belt.transform, "Segment");
        segment.linePrefab = MainScene.Node(belt.transform, "Template", false);
        segment.leftEdge = conveyor.left;
        segment.rightEdge = conveyor.right;
        belt.SetActive(true);
        Assert.True(conveyor.left.GetComponent<EdgeCollider2D>().enabled);
        Assert.False(conveyor.right.GetComponent<EdgeCollider2D>().enabled);

        GameObject body = new GameObject("Body");
        body.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -3);
        // A body touching the belt gets a sideways speed of -2, and its vertical speed is set to
        // 0.
        belt.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = body });
        Assert.Equal(-2f, body.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(0f, body.GetComponent<Rigidbody2D>().velocity.y);

        // The segment drifts left at about 0.5 units a second. When it touches an object on the
        // Edge layer it is destroyed, and a shown Template clone appears at the right edge, x = 5.
        Do("wait 1");
        Assert.Equal(-0.5f, segment.transform.localPosition.x, 1);
        GameObject wall = new GameObject("Wall");
        // NameToLayer hands out the same number for Edge here as it does wherever else the name is
        // asked for.
        wall.layer = LayerMask.NameToLayer("Edge");
        segment.gameObject.SendMessage("OnTriggerEnter2D", wall.AddComponent<BoxCollider2D>());
        Do("wait 0.02");
        Assert.Null(Host.Find("Belt/Segment"));
        Assert.Equal(5f, Host.Find("Belt/Template(Clone)").transform.position.x, 1);
        Assert.True(Shown("Belt/Template(Clone)"));
    }

    [Fact]
    public void H12_DisabledZoneBecomesAHalfTransparentTrigger()
    {
        Start();
        GameObject zone = new GameObject("Zone");
        zone.AddComponent<SpriteRenderer>();
        zone.AddComponent<BoxCollider2D>();
        // Once started, DisabledZone moves the zone to z = 0.1, halves its sprite's alpha, makes
        // its box 0.64 wide and turns the box into a trigger.
        zone.AddComponent<DisabledZone>();
        Do("wait 0.02");
        Assert.Equal(0.1f, zone.transform.localPosition.z, 3);
        Assert.Equal(0.5f, zone.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0.64f, zone.GetComponent<BoxCollider2D>().size.x);
        Assert.True(zone.GetComponent<BoxCollider2D>().isTrigger);
    }

    [Fact]
    public void H13_MetadataRoundTripsInkAndHints()
    {
        Start();
        Metadata level = new GameObject("Level").AddComponent<Metadata>();
        // The JSON holds an ink amount and one hint with a position, rotation and point. Reading
        // Serialize's output into a second Metadata gives the same values back.
        level.Deserialize("{\"ink\": 12.5, \"hints\": [{\"position\": {\"x\": 1, \"y\": 2, \"z\": 0}, \"rotation\": 30, \"points\": [{\"x\": 3, \"y\": 4}]}]}");
        Metadata copy = new GameObject("Copy").AddComponent<Metadata>();
        copy.Deserialize(level.Serialize());
        Assert.Equal(12.5f, copy.data.ink);
        Assert.Equal(30f, copy.data.hints[0].rotation);
        Assert.Equal(2f, copy.data.hints[0].position.y);
        Assert.Equal(4f, copy.data.hints[0].points[0].y);
    }

    [Fact]
    public void H14_CameraFitsTheViewToTheScreen()
    {
        EnterGame();
        // For the main camera, the expected size is 10 / 2 divided by the aspect 720/1280, about
        // 8.889. For a 4 by 10 view, 4 / 2 / 0.5625 gives only about 3.56, so the expected 5 is
        // half the view's height.
        Assert.Equal(10f / 2 / (720f / 1280), Get<Camera>("Main Camera").orthographicSize, 3);
        GameObject wide = new GameObject("Wide");
        wide.SetActive(false);
        wide.AddComponent<Camera>();
        wide.AddComponent<CameraEx>().viewSize = new Vector2(4, 10);
        wide.SetActive(true);
        Assert.Equal(5f, wide.GetComponent<Camera>().orthographicSize, 3);
    }

    [Fact]
    public void H15_TipGrowsAndFadesInThenCloses()
    {
        EnterGame();
        DDTip tip = Get<DDTip>("Canvas/Tip");
        Assert.Equal(0f, tip.GetComponent<CanvasGroup>().alpha);
        // ShowTip grows the tip from scale 0 and fades it in, reaching 1 for both within half a
        // second. Close sets both straight back to 0 with no wait.
        tip.ShowTip();
        Do("wait 0.5");
        Assert.Equal(1f, tip.GetComponent<CanvasGroup>().alpha, 2);
        Assert.Equal(1f, tip.transform.localScale.x, 2);
        tip.Close();
        Assert.Equal(0f, tip.transform.localScale.x);
        Assert.Equal(0f, tip.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void H16_CoinEffectBurstsFliesToTheCounterAndFades()
    {
        EnterGame();
        CoinEffect effect = Get<CoinEffect>("Canvas/CoinEffect");
        // PlayEffect shows the panel at full alpha. At 0.4 s every coin has burst above y 40, and
        // by 2.4 s every coin sits on the coin counter to within 0.01, with the panel faded to 0.
        effect.PlayEffect();
        Assert.Equal(1f, effect.panelAlpha.alpha);
        Do("wait 0.4");
        Assert.True(effect.coinSprites.All(c => c.localPosition.y > 40));
        Do("wait 2");
        Vector3 counter = Host.Find("Canvas/Coin").transform.position;
        Assert.True(effect.coinSprites.All(c => Vector3.Distance(c.position, counter) < 0.01f));
        Assert.Equal(0f, effect.panelAlpha.alpha, 2);
    }

    [Fact]
    public void H17_AnimationTestKeysDriveTheAnimation()
    {
        Start();
        GameObject actor = new GameObject("Actor");
        Animation animation = actor.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "Idle" };
        actor.AddComponent<AnimationTest>();
        // As the checks show, C plays once and A stops. B turns the component off, and a second B
        // turns it back on. D, E and F set the Default, ClampForever and Clamp wrap modes. G
        // rewinds Idle to 0 and stops, and H plays again.
        Do("key C");
        Assert.True(animation.isPlaying);
        Assert.Equal(WrapMode.Once, animation.wrapMode);
        Do("key A");
        Assert.False(animation.isPlaying);
        Do("key B");
        Assert.False(animation.enabled);
        Do("key B", "key D");
        Assert.True(animation.enabled);
        Assert.Equal(WrapMode.Default, animation.wrapMode);
        Do("key E");
        Assert.Equal(WrapMode.ClampForever, animation.wrapMode);
        Do("key F");
        Assert.Equal(WrapMode.Clamp, animation.wrapMode);
        animation["Idle"].time = 2;
        Do("key G");
        Assert.Equal(0f, animation["Idle"].time);
        Assert.False(animation.isPlaying);
        Do("key H");
        Assert.True(animation.isPlaying);
    }
}
