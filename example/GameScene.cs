/*
 * Assembles the drawing-puzzle scene from plain objects, using MainScene's Node, Add, ButtonAt and
 * TextAt through the static import, so any path given here creates its missing parent objects.
 * Build makes the camera, drawing controller and level first, then the canvas children. It passes
 * one CoinEffect into both BuildFinish and BuildShops, so every reward panel animates coins toward
 * the same Coin label. Buttons are bound to methods of the components they sit under, so each
 * panel's wiring stays inside the builder that creates it.
 */
using System;
using System.IO;
using System.Linq;
using HappyGlass;
using HappyGlass.Albeza;
using HappyGlass.Water;
using UnityEngine;
using UnityEngine.UI;
using static MainScene;

/// <summary>
/// Builds the drawing-puzzle scene "Game" in code: camera, drawing, the level on screen (its Metadata
/// read from level.json), the level screen, the hidden Finish panel with the lucky wheel, the coin and
/// hint labels, and the VIP reward, coin shop and gift-code panels with the buttons that open them.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        GameObject cameraObj = new GameObject("Main Camera");
        cameraObj.AddComponent<Camera>();
        cameraObj.AddComponent<CameraEx>();
        new GameObject("DrawController").AddComponent<DrawController>();
        // The level is read from level.json beside the program while the scene is built; if the
        // file is missing, File.ReadAllText throws and the build stops here.
        new GameObject("Level").AddComponent<Metadata>().Deserialize(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "level.json")));

        Transform canvas = new GameObject("Canvas").transform;
        // Prefabs is hidden, so anything placed under it, such as the level screen's Fireworks,
        // starts inactive in the hierarchy.
        Transform prefabs = Node(canvas, "Prefabs", false).transform;
        BuildLevelScreen(canvas, prefabs);

        CoinChange coin = Add<CoinChange>(canvas, "Coin");
        coin.coinNumText = TextAt(canvas, "Coin/Num");
        coin.coinTrans = coin.transform;
        HintChange hint = Add<HintChange>(canvas, "Hint");
        hint.hintNumText = TextAt(canvas, "Hint/Num");
        hint.hintTrans = hint.transform;

        CoinEffect effect = Add<CoinEffect>(canvas, "CoinEffect");
        effect.panel = effect.gameObject;
        // The CanvasGroup starts at alpha 0, so the coin sprites begin invisible even though their
        // own objects are active.
        effect.panelAlpha = effect.gameObject.AddComponent<CanvasGroup>();
        effect.panelAlpha.alpha = 0;
        effect.coinSprites = Enumerable.Range(0, 5).Select(i => Node(effect.transform, "Coin" + i).transform).ToArray();
        // Start positions sit 60 apart on one row at height 80, centred on zero: i = 0 gives x =
        // -120, i = 2 gives 0 and i = 4 gives 120.
        effect.firstPositons = Enumerable.Range(0, 5).Select(i => new Vector3(i * 60 - 120, 80, 0)).ToArray();
        // The target is the Coin label made above, so CoinChange has to exist before the effect is
        // set up.
        effect.targetCoinTrans = coin.transform;

        // The effect must exist before these two calls, since the lucky wheel, the VIP reward and
        // the coin shop all keep a reference to it.
        BuildFinish(canvas, effect);
        BuildShops(canvas, effect);
        Add<DDTip>(canvas, "Tip").gameObject.AddComponent<CanvasGroup>();
        Add<FadeManager>(canvas, "Fade").Mask = Add<Image>(canvas, "Fade/Mask");
    }

    private static void BuildLevelScreen(Transform canvas, Transform prefabs)
    {
        LevelUIManager ui = Add<LevelUIManager>(canvas, "LevelUI");
        Transform t = ui.transform;
        ui.ink = Add<Slider>(t, "Ink");
        ui.inkText = TextAt(t, "Ink/Percent");
        // Star1 to Star3 of the ink bar, stored in that order in the array.
        ui.inkStars = Enumerable.Range(1, 3).Select(i => Node(t, "Ink/Stars/Star" + i).transform).ToArray();
        ui.levelText = TextAt(t, "LevelText");
        ui.countObj = Node(t, "Count", false);
        ui.countText = TextAt(t, "Count/Text");
        ui.hintCDMask = Add<Image>(t, "Hint/CDMask", false);
        ui.pausePanel = Node(t, "PausePanel", false);
        ui.effect = Node(prefabs, "Fireworks");
        // Pre and Next are kept as GameObjects so the level screen can show or hide them; Restart,
        // Home and LevelChoose only need their listeners.
        ui.preLevel = ButtonAt(t, "Pre", ui.PreLevel).gameObject;
        ui.nextLevel = ButtonAt(t, "Next", ui.NextLevel).gameObject;
        ButtonAt(t, "Restart", ui.Restart);
        ButtonAt(t, "Home", ui.Home);
        ButtonAt(t, "LevelChoose", ui.LevelChooseBtnClick);
    }

    private static LuckyRoll BuildFinish(Transform canvas, CoinEffect effect)
    {
        // The wheel is built before Finish because Finish's Lucky button calls
        // luckyRoll.OpenPanel, and both scripts share that one button object.
        LuckyRoll luckyRoll = Add<LuckyRoll>(canvas, "LuckyRoll");
        Transform roll = luckyRoll.transform;
        luckyRoll.panel = Node(roll, "Panel", false);
        luckyRoll.rewardPanel = Node(roll, "Panel/Wheel").transform;
        luckyRoll.rewardContext = TextAt(roll, "Panel/Result");
        luckyRoll.startButton = ButtonAt(roll, "Panel/Start", luckyRoll.OnClick).gameObject;
        luckyRoll.adButton = ButtonAt(roll, "Panel/Ad", luckyRoll.AdClick).gameObject;
        ButtonAt(roll, "Panel/Close", luckyRoll.ClosePanel);
        luckyRoll.getRewardPanel = Node(roll, "Panel/Reward", false);
        luckyRoll.getRewardPanelSpriteCoin = Node(roll, "Panel/Reward/Coin");
        luckyRoll.getRewardPanelSpriteHint = Node(roll, "Panel/Reward/Hint");
        ButtonAt(roll, "Panel/Reward/OK", luckyRoll.HideGetRewardPanel);
        luckyRoll.effect = effect;

        // The whole Finish screen starts hidden, and inside it the stars, both star-effect rows
        // and the Complete group are hidden separately as well.
        FinishManager finish = Add<FinishManager>(canvas, "Finish", false);
        Transform t = finish.transform;
        finish.levelText = TextAt(t, "LevelText");
        finish.stars = Enumerable.Range(1, 3).Select(i => Node(t, "Stars/Star" + i, false).transform).ToArray();
        finish.starEffects1 = Enumerable.Range(1, 3).Select(i => Node(t, "Stars/Effect1_" + i, false).transform).ToArray();
        finish.starEffects2 = Enumerable.Range(1, 3).Select(i => Node(t, "Stars/Effect2_" + i, false).transform).ToArray();
        finish.completeSpriteCanvasGroup = Add<CanvasGroup>(t, "Complete", false);
        finish.completeSprite = finish.completeSpriteCanvasGroup.transform;
        // Next gets an Image and is hidden after its listener is attached, so it stays off until
        // something activates it.
        Button next = ButtonAt(t, "Next", finish.NextLevel);
        next.gameObject.AddComponent<Image>();
        next.gameObject.SetActive(false);
        finish.nextButton = next.transform;
        finish.buttons = Node(t, "Buttons").transform;
        ButtonAt(t, "Buttons/Restart", finish.Restart);
        ButtonAt(t, "Buttons/Home", finish.Home);
        ButtonAt(t, "Buttons/Shop", finish.Shop);
        ButtonAt(t, "Buttons/LevelSelect", finish.LevelSelect);
        // The same Lucky object is stored on both FinishManager and LuckyRoll, and it starts
        // hidden.
        finish.luckyButton = ButtonAt(t, "Lucky", luckyRoll.OpenPanel).gameObject;
        finish.luckyButton.SetActive(false);
        luckyRoll.luckyButton = finish.luckyButton;
        return luckyRoll;
    }

    private static void BuildShops(Transform canvas, CoinEffect effect)
    {
        DailyReward vip = Add<DailyReward>(canvas, "Vip");
        Transform t = vip.transform;
        vip.panel = Node(t, "Panel", false);
        vip.coinNum = TextAt(t, "Panel/Coin");
        vip.hintNum = TextAt(t, "Panel/Hint");
        vip.leftTime = TextAt(t, "Panel/LeftTime");
        vip.vipTime = TextAt(t, "Panel/VipTime");
        vip.vip = TextAt(t, "Panel/Vip");
        vip.get = ButtonAt(t, "Panel/Get", vip.GetAward);
        vip.alreadyGet = ButtonAt(t, "Panel/AlreadyGet");
        ButtonAt(t, "Panel/Close", vip.Close);
        vip.coinEffect = effect;
        // VipBtn sits directly on the canvas, outside the Vip object, so hiding the Vip panel does
        // not hide the button that opens it.
        ButtonAt(canvas, "VipBtn", vip.ShowDailyRewardPanel);

        BuyCoin shop = Add<BuyCoin>(canvas, "BuyCoin");
        t = shop.transform;
        shop.panel = Node(t, "Panel", false);
        shop.effect = effect;
        shop.items = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // The loop variable is copied on each pass so that each lambda keeps its own number:
            // Item3's Buy calls BuyButtonClick(3), whereas capturing i directly would give every
            // button 6.
            int index = i;
            shop.items[i] = Node(t, "Panel/Item" + i);
            ButtonAt(t, "Panel/Item" + i + "/Buy", () => shop.BuyButtonClick(index));
        }
        // The sixth item, Item5, is built and wired like the others but starts hidden.
        shop.items[5].SetActive(false);
        ButtonAt(t, "Panel/Close", shop.HidePaenl);
        ButtonAt(canvas, "ShopBtn", () => shop.ShowPanel());

        Duihuanma gift = Add<Duihuanma>(canvas, "Duihuanma");
        t = gift.transform;
        gift.panel = Node(t, "Panel", false);
        // Input, Tip, Back and Confirm are stored on the script as well as wired, so the gift-code
        // logic can reach them directly.
        gift.Input = Add<InputField>(t, "Panel/Input");
        gift.TipText = TextAt(t, "Panel/Tip");
        gift.GiftPanelBackBtn = ButtonAt(t, "Panel/Back", gift.Cancel);
        gift.ConfirmBtn = ButtonAt(t, "Panel/Confirm", gift.ExchangeGift);
        ButtonAt(canvas, "GiftBtn", gift.Show);
    }
}
