/*
 * Drives the in-game level HUD and the player's scene navigation. Start shows the level number
 * and, when allowed, a banner ad. Update runs every frame: it handles the back key, counts down
 * the hint cooldown that ShowHintCD starts, and recomputes the ink bar, percentage and star count
 * from DrawController's used ink. The button handlers restore time scale, send analytics events
 * and move to another scene through FadeManager or SceneManager.
 */
using DG.Tweening;
using HappyGlass.Five;
using HappyGlass.Water;
using System.Collections;
using System.Collections.Generic;
using TJSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TJ.DevKit.Sdk.Gsa;
using TJ.DevKit.Sdk;
using TJ.DevKit.Sdk.Ads;
using TJ.DevKit.Sdk.Listener;

namespace HappyGlass
{
    /// <summary>
    /// 关卡界面管理器
    /// </summary>
    public class LevelUIManager : SceneSingleton<LevelUIManager>
    {
        /// <summary>
        /// 墨量
        /// </summary>
        public Slider ink;

        /// <summary>
        /// 墨量剔除的3个星星
        /// </summary>
        public Transform[] inkStars;

        /// <summary>
        /// Shows the remaining ink as a whole percentage and is rewritten every frame in Update.
        /// </summary>
        public Text inkText;

        /// <summary>
        /// 关卡文字
        /// </summary>
        public Text levelText;

        /// <summary>
        /// 倒数面板
        /// </summary>
        public GameObject countObj;

        /// <summary>
        /// 倒数文字
        /// </summary>
        public Text countText;

        /// <summary>
        /// 胜利烟花预制体
        /// </summary>
        public GameObject effect;

        /// <summary>
        /// 提示CD
        /// </summary>
        private static float hintCDRestTime;

        /// <summary>
        /// Static, like the remaining time above, so a running cooldown continues in the next scene
        /// after the Game scene reloads.
        /// </summary>
        private static float hintCDTime = 5f;

        /// <summary>
        /// 提示CD img变化
        /// </summary>
        public Image hintCDMask;

        /// <summary>
        /// 下一关按钮
        /// </summary>
        public GameObject nextLevel;

        /// <summary>
        /// 上一关按钮
        /// </summary>
        public GameObject preLevel;

        /// <summary>
        /// 暂停面板
        /// </summary>
        public GameObject pausePanel;

        //Home键重复调用问题
        private bool isBackHome;

        /// <summary>
        /// Sends the analytics event each time this object is enabled, not only once per scene
        /// load.
        /// </summary>
        private void OnEnable()
        {
            //数据打点
            TGAnalyzeEventHelp.AnalyzeEvent("JMplayKX");
        }

        // Start is called before the first frame update
        private void Start()
        {
            // Shows the number in currentShowLevel, which is separate from the currentLevel index
            // that PreLevel and NextLevel change.
            levelText.text = "关 卡  " + LevelData.Instance.currentShowLevel;
            //调用求出是否等于0能否展示间距banner
            if (LevelData.Instance.CheckBannerCDTime())
            {
                // Shown only when CheckBannerCDTime reports true.
                TJAds.ShowBanner(new TJAds.Param { place = TJAds.Place.游戏内 });
            }
        }

        /// <summary>
        /// 显示提示CD
        /// </summary>
        public void ShowHintCD()
        {
            // Starts the 5-second countdown that Update turns into the mask fill. Calling it again
            // restarts the countdown from the full duration.
            hintCDRestTime = hintCDTime;
        }

        public void Pay()
        {
        }

        /// <summary>
        /// 上一关
        /// </summary>
        public void PreLevel()
        {
            //关卡值减1
            LevelData.Instance.currentLevel--;
            // The change to currentLevel takes effect only because the Game scene is reloaded
            // straight after it.
            FadeManager.Instance.JumpScene("Game", 0.5f);
        }

        /// <summary>
        /// 下一关
        /// </summary>
        public void NextLevel()
        {
            //关卡值加1
            LevelData.Instance.currentLevel++;
            FadeManager.Instance.JumpScene("Game", 0.5f);
        }

        /// <summary>
        /// 回首页
        /// </summary>
        public void Home()
        {
            // Time.timeScale is global and survives scene loads, so it is set back to 1 before
            // leaving. A paused value of 0 would otherwise carry into the next scene.
            Time.timeScale = 1;
            // Leaving counts as a failed level. The id adds 300 to the shown level, so level 5
            // reports "level.305".
            TJGsa.LevelFail(new TJGsa.Param { id = "level." + (LevelData.Instance.currentShowLevel + 300) });
            TJGsa.Event(new TJGsa.Param
            {
                id = "home",
                dic = { { "levelNum", LevelData.Instance.currentShowLevel.ToString() } }
            });
            SoundManger.Instance.PlaySound("Button");

            FadeManager.Instance.JumpScene("LoadingHelloStar", 0.5f);
        }

        /// <summary>
        /// 重新开始
        /// </summary>
        public void Restart()
        {
            // Same time scale reset as in Home. The level is also reported as failed before it
            // reloads.
            Time.timeScale = 1;
            // Bumps two static counters on WaterFactory, which keep their values across the scene
            // reload.
            WaterFactory.checkTime++;
            WaterFactory.failCount++;
            TJGsa.LevelFail(new TJGsa.Param { id = "level." + (LevelData.Instance.currentShowLevel + 300) });
            TJGsa.Event(new TJGsa.Param
            {
                id = "restart",
                dic = { { "levelNum", LevelData.Instance.currentShowLevel.ToString() } }
            });
            SoundManger.Instance.PlaySound("Button");

            FadeManager.Instance.JumpScene("Game", 0.5f);
            // Runs after JumpScene is requested, while this object still exists during the fade.
            RateManager.Instance.AddRestartCount();
        }

        /// <summary>
        /// 关卡选择按钮
        /// </summary>
        public void LevelChooseBtnClick()
        {
            // Loads the scene at once through SceneManager instead of the fade used by the other
            // handlers.
            Time.timeScale = 1;
            Debug.Log("------进入关卡选择-------");
            SoundManger.Instance.PlaySound("Button");
            //加载Level场景
            SceneManager.LoadScene("Level");
        }

        /// <summary>
        /// 倒数
        /// </summary>
        /// <returns></returns>
        public IEnumerator ShowCount()
        {
            // The panel is turned on here and this coroutine never turns it off. It must be run
            // with StartCoroutine.
            countObj.SetActive(true);
            // Shows 3, 2, 1 and 0, one second each, so the countdown takes four seconds in total.
            for (int i = 3; i >= 0; i--)
            {
                countText.text = i.ToString();
                yield return new WaitForSeconds(1);
            }
        }

        private void Update()
        {
            // isBackHome is never cleared on this instance, so repeated Escape presses during the
            // fade call Home only once.
            if (Input.GetKeyDown(KeyCode.Escape) && !isBackHome)
            {
                isBackHome = true;
                Home();
            }

            #region 墨量

            if (hintCDRestTime > 0)
            {
                hintCDRestTime -= Time.deltaTime;
                hintCDMask.gameObject.SetActive(true);
                // The fill shrinks as time runs out. With 2.5 s left out of 5 s, the fill is 0.5.
                hintCDMask.fillAmount = hintCDRestTime / hintCDTime;
            }
            else
            {
                // Clamps small negative leftovers from the last deltaTime step back to zero.
                hintCDRestTime = 0;
                hintCDMask.gameObject.SetActive(false);
            }

            var inkVolume = LevelData.Instance.GetInk();
            var currInkVolume =
                Mathf.Max(0, inkVolume - SceneSingleton<DrawController>.Instance.InkUsed);
            ink.maxValue = inkVolume;
            ink.value = currInkVolume;
            // With 100 ink and 40 used, this shows "60%".
            inkText.text = Mathf.RoundToInt(currInkVolume / inkVolume * 100) + "%";
            var starCount = GetStarReceived();
            // Writes the star count into LevelData every frame, so it always matches the ink left
            // at that moment.
            LevelData.Instance.currentStarNum = starCount;
            for (var i = 0; i < inkStars.Length; i++)
                inkStars[i].gameObject.SetActive(i < starCount);

            #endregion
        }

        /// <summary>
        /// Uses the same remaining-ink ratio as Update. Above 0.66 gives 3 stars, above 0.33 gives
        /// 2, and anything else gives 1. A ratio of exactly 0.66 therefore gives 2 stars, and
        /// running out of ink still gives 1.
        /// </summary>
        public int GetStarReceived()
        {
            var inkVolume = LevelData.Instance.GetInk();
            var currInkVolume =
                Mathf.Max(0, inkVolume - SceneSingleton<DrawController>.Instance.InkUsed);
            if (currInkVolume / inkVolume > 0.66f)
            {
                return 3;
            }
            else if (currInkVolume / inkVolume > 0.33f)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        public void Coin()
        {
        }

        /// <summary>
        /// 生成烟花
        /// </summary>
        /// <param name="parent"></param>
        public void CreateEffect(Transform parent)
        {
            SoundManger.Instance.PlaySound("Smile");
            // The effect is parented to the given transform and placed at its local origin.
            var e = Instantiate(effect, parent);
            e.transform.localPosition = Vector3.zero;
        }
    }
}
