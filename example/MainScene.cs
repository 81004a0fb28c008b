/*
 * Builds the main menu scene and provides the path helpers that GameScene imports. Node walks a
 * slash path with Transform.Find and creates only the missing parts, so later calls on a shared
 * prefix reuse the same parents. Add, ButtonAt and TextAt each put a component on the node that
 * Node returns. Build sets GameFacade's fields and the level prefabs and configures the payment
 * object from the environment. It then builds the canvas panels through BuildMainPanel and
 * BuildShopPanel and assigns what they return.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "HelloStarMain" in code, with the objects at the paths the scripts look up and the
/// fields an inspector would set. Art is blank; level prefabs are blank placeholders.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        new GameObject("TimeManager").AddComponent<TimeManager>();
        GameObject facadeObj = new GameObject("GameFacade");
        GameFacade facade = facadeObj.AddComponent<GameFacade>();
        // LevelManager shares GameFacade's object because GameFacade.LevelMng fetches it with
        // GetComponent on that object.
        LevelManager levelMng = facadeObj.AddComponent<LevelManager>();
        facade.adsMng = facadeObj.AddComponent<AdsManager>();
        facade.normalAudio = facadeObj.AddComponent<AudioSource>();
        facade.musicAudio = facadeObj.AddComponent<AudioSource>();
        // Resources.Load returns null when no clip exists at that path, and the music source is
        // then left without a clip.
        facade.musicAudio.clip = Resources.Load<AudioClip>("AudioClip/Music");
        // Ten level prefabs, Level1 to Level10, go under a hidden Levels holder; the challenge
        // levels form one group of five, Challenge1 to Challenge5.
        levelMng.levelObjs = Prefabs(facadeObj.transform, "Levels", "Level", 10);
        levelMng.challengeLevelObjs = new[] { Prefabs(facadeObj.transform, "ChallengeLevels", "Challenge", 5) };

        // The payment channel and its keys come from TJSDK_CHANNEL and TJSDK_KEYS (comma-separated).
        TJSDKBase sdk = new GameObject("TJSDK").AddComponent<TJSDKBase>();
        sdk.channel = Environment.GetEnvironmentVariable("TJSDK_CHANNEL") ?? "Huawei";
        // The keys are split on commas, so "a,b,c" gives three entries and the fallback gives
        // seven.
        sdk.keys = (Environment.GetEnvironmentVariable("TJSDK_KEYS") ?? ",,,,,,").Split(',');

        Transform canvas = new GameObject("Canvas").transform;
        facade.mainPanel = BuildMainPanel(canvas);
        facade.shopPanel = BuildShopPanel(canvas);
        facade.passPanel = Add<PassPanel>(canvas, "PassPanel", false);
        TextAt(canvas, "PassPanel/CoinTxt");
        facade.playPanel = Add<PlayPanel>(canvas, "PlayPanel", false);
        facade.chlgPlayPanel = Add<ChlgPlayPanel>(canvas, "ChlgPlayPanel", false);
        // Both level screens get the same sound toggles, each a button with OnImg and OffImg
        // children.
        foreach (string panel in new[] { "PlayPanel", "ChlgPlayPanel" })
        {
            OnOff(canvas, panel + "/AudioBtn");
            OnOff(canvas, panel + "/MusicBtn");
        }
        Add<ChapterPanel>(canvas, "ChapterPanel", false);
        GetCoinPanel getCoin = Add<GetCoinPanel>(canvas, "GetCoinPanel");
        getCoin.panel = Node(canvas, "GetCoinPanel/Panel", false);
        // Each reward panel keeps its visible part in a hidden inner Panel, whose Btn continues
        // into the chosen mode through GoOnBtnClick.
        ButtonAt(canvas, "GetCoinPanel/Panel/Btn", getCoin.GoOnBtnClick);
        GetBallAndCoinPanel getBall = Add<GetBallAndCoinPanel>(canvas, "GetBallAndCoinPanel");
        getBall.panel = Node(canvas, "GetBallAndCoinPanel/Panel", false);
        ButtonAt(canvas, "GetBallAndCoinPanel/Panel/Btn", getBall.GoOnBtnClick);
        // AdsManager's ActiveHuTui and CloseHuTui toggle this object, which starts hidden.
        facade.adsMng.huTui = Node(canvas, "HuTui", false);
        // The mask starts hidden; GameFacade.ScreenDarken shows it for the fade and hides it again
        // afterwards.
        facade.darkMask = Add<Image>(canvas, "Mask", false);
    }

    private static MainPanel BuildMainPanel(Transform canvas)
    {
        MainPanel mainPanel = Add<MainPanel>(canvas, "MainPanel");
        Transform main = mainPanel.transform;
        Node(main, "SettingPanel", false);
        OnOff(main, "SettingPanel/AudioBtn");
        OnOff(main, "SettingPanel/MusicBtn");
        ButtonAt(main, "SettingPanel/BackBtn");

        Node(main, "RedeemPanel", false);
        TextAt(main, "RedeemPanel/CoinTxt");
        Add<Image>(main, "RedeemPanel/Tip", false).gameObject.AddComponent<Text>();
        Add<InputField>(main, "RedeemPanel/Panel1/InputField");
        ButtonAt(main, "RedeemPanel/Panel1/SubmitBtn");
        ButtonAt(main, "RedeemPanel/Panel1/CloseBtn");
        Node(main, "RedeemPanel/Panel2", false);
        ButtonAt(main, "RedeemPanel/Panel2/SureBtn");
        TextAt(main, "RedeemPanel/Panel2/CoinTxt");
        TextAt(main, "RedeemPanel/Panel2/HintTxt");
        Coins(main, "RedeemPanel/Panel2/CoinImgs");

        foreach (string name in new[] { "SettingBtn", "SkinBtn", "RedeemBtn", "AchievementBtn", "DailyBtn" })
        {
            ButtonAt(main, "Bottom/" + name);
        }
        ButtonAt(main, "Top/NoAdbtn");
        ButtonAt(main, "Top/GiftBtn");
        Add<Image>(main, "Top/GiftBtn/Image");
        TextAt(main, "Top/GiftBtn/timer");
        Add<Animation>(main, "Top/GiftBtn/Img");
        Coins(main, "Top/GiftBtn/FreeCoins");
        TextAt(main, "Top/CoinTxt");
        ButtonAt(main, "PlayBtn");
        ButtonAt(main, "SelectLevel");
        ButtonAt(main, "HappyGlassModeBtn");
        // ChallengeBtn is hidden, yet the next lines still add children to it, because
        // Transform.Find inside Node also finds inactive children.
        ButtonAt(main, "ChallengeBtn").gameObject.SetActive(false);
        Add<Image>(main, "ChallengeBtn/Type");
        TextAt(main, "ChallengeBtn/Type/Text");
        Add<Image>(main, "ChallengeBtn/Redpoint");
        GameObject achievement = Node(main, "AchievementPanel", false);
        // The close button hides the achievement panel directly through the captured object,
        // bypassing the panel stack.
        ButtonAt(main, "AchievementPanel/CloseBtn", () => achievement.SetActive(false));

        Transform daily = Add<DailyPanel>(main, "DailyPanel", false).transform;
        // Seven DailyItem slots, Day1 to Day7, each with hidden selec and mask markers and a bg
        // button.
        for (int day = 1; day <= 7; day++)
        {
            Transform item = Add<DailyItem>(daily, "BG/Day/Day" + day).transform;
            Node(item, "selec", false);
            Node(item, "mask", false);
            ButtonAt(item, "bg");
        }
        // One button per online-time reward; the names 3, 7, 15 and 25 match GameFacade's keys
        // DailyTimer3 to DailyTimer25.
        foreach (string minutes in new[] { "3", "7", "15", "25" })
        {
            ButtonAt(daily, "BG/Time/" + minutes);
        }
        Add<Slider>(daily, "BG/Time/Slider");
        ButtonAt(daily, "BG/BackBtn");
        ButtonAt(daily, "BG/OK").gameObject.AddComponent<Image>();
        TextAt(daily, "BG/Text");
        ButtonAt(daily, "BG/Btn_TripleReward");
        ButtonAt(daily, "BG/Btn_Reward");
        TextAt(daily, "CoinTxt");
        Coins(daily, "FreeCoins");
        return mainPanel;
    }

    private static ShopPanel BuildShopPanel(Transform canvas)
    {
        ShopPanel shopPanel = Add<ShopPanel>(canvas, "ShopPanel", false);
        Transform shop = shopPanel.transform;
        // Back pops the top panel of the UIManager stack instead of hiding this object itself.
        ButtonAt(shop, "Back", () => UIManager.Instance.PopPanel());
        TextAt(shop, "CoinTxt");
        shopPanel.themeBtns = new Button[3];
        shopPanel.ballBtns = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            // Index i picks from both rows at once: i = 1 gives the Sky theme and the ball button
            // under "BallImg (1)".
            shopPanel.themeBtns[i] = SkinButton(shop, "Rect/Content/ThemeRect/Themes/" + new[] { "Default", "Sky", "Night" }[i]);
            shopPanel.ballBtns[i] = SkinButton(shop, "Rect/Content/BallRect/Rect/BallImg (" + i + ")/Btn");
        }
        // The timers under Sky and under the second ball start hidden.
        TextAt(shop, "Rect/Content/ThemeRect/Themes/Sky/timer").gameObject.SetActive(false);
        TextAt(shop, "Rect/Content/BallRect/Rect/BallImg (1)/Btn/timer").gameObject.SetActive(false);

        GameObject coinPanel = Add<ShopCoinPanel>(shop, "ShopCoinPanel", false).gameObject;
        // The coin panel starts hidden, and CoinBtn shows it directly through the captured object.
        ButtonAt(shop, "CoinBtn", () => coinPanel.SetActive(true));
        ButtonAt(shop, "ShopCoinPanel/Panel1/VideoBtn");
        Node(shop, "ShopCoinPanel/Panel1/VideoBtn/FreeTimer", false);
        TextAt(shop, "ShopCoinPanel/Panel1/VideoBtn/FreeTimer/timer");
        ButtonAt(shop, "ShopCoinPanel/Panel1/CloseBtn");
        Coins(shop, "ShopCoinPanel/Panel1/FreeCoins");
        return shopPanel;
    }

    private static Button SkinButton(Transform parent, string path)
    {
        Button button = ButtonAt(parent, path);
        foreach (string marker in new[] { "SelectedImg", "UsingImg", "CoinImg" })
        {
            Node(button.transform, marker, false);
        }
        return button;
    }

    // Inactive holder of prefabs: copies of them are active.
    private static GameObject[] Prefabs(Transform parent, string holder, string name, int count)
    {
        GameObject[] prefabs = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            prefabs[i] = Node(parent, holder + "/" + name + (i + 1));
        }
        Node(parent, holder, false);
        return prefabs;
    }

    private static void OnOff(Transform parent, string path)
    {
        ButtonAt(parent, path);
        Node(parent, path + "/OnImg");
        Node(parent, path + "/OffImg");
    }

    // Three coin sprites that a reward shows one by one.
    private static void Coins(Transform parent, string path)
    {
        for (int i = 0; i < 3; i++)
        {
            Node(parent, path + "/Coin" + i, false);
        }
    }

    /// <summary>Finds or makes the object at path under parent; active is only applied to hide it.</summary>
    public static GameObject Node(Transform parent, string path, bool active = true)
    {
        // For example, once "Panel/Reward" exists, Node(t, "Panel/Reward/Coin") finds Panel and
        // Reward and creates only Coin; when names are duplicated, Transform.Find takes the first
        // match.
        foreach (string name in path.Split('/'))
        {
            Transform child = parent.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.parent = parent;
            }
            parent = child;
        }
        if (!active)
        {
            parent.gameObject.SetActive(false);
        }
        return parent.gameObject;
    }

    public static T Add<T>(Transform parent, string path, bool active = true) where T : Component
    {
        return Node(parent, path, active).AddComponent<T>();
    }

    public static Button ButtonAt(Transform parent, string path, UnityAction onClick = null)
    {
        Button button = Add<Button>(parent, path);
        // Without onClick the button gets no listener here, as with the many placeholder buttons
        // in BuildMainPanel.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static Text TextAt(Transform parent, string path)
    {
        return Add<Text>(parent, path);
    }
}
