/*
 * Runs the level-complete screen. On enable it sends analytics events. Start labels the level and
 * starts ShowStar, which shows the earned stars, the complete banner, on even counts a lucky
 * button, then the next button, and sometimes an interstitial ad. The public methods are button
 * handlers that play a click sound and change scene. Level 450 is treated as the last one, so Next
 * is disabled there.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace HappyGlass
{
    public class FinishManager : MonoBehaviour
    {
        public Text levelText;
        public Transform[] stars;
        public Transform[] starEffects1;
        public Transform[] starEffects2;
        public Transform completeSprite;
        public CanvasGroup completeSpriteCanvasGroup;
        public Transform nextButton;
        public Transform buttons;

        public GameObject luckyButton;//幸运按钮


        /// <summary>
        /// Static, so the count carries across finish screens within a run. ShowStar increments it
        /// and offers the lucky button when the result is even: the 2nd, 4th and later screens.
        /// </summary>
        public static int countToShowLuckRoll;

         /// <summary>
         /// Persisted through BelviniaHappyGlassHelp under this key, defaulting to 0 when unset.
         /// </summary>
         public static int countToShowLuckRoll_huawei
        {
            get { return BelviniaHappyGlassHelp.GetInt("countToShowLuckRoll_huawei", 0); }
            set { BelviniaHappyGlassHelp.SetInt("countToShowLuckRoll_huawei", value); }
        }



        /// <summary>
        /// Makes Escape trigger Home only once, even if it is pressed again during the fade.
        /// </summary>
        private bool isBackHome;

        void OnEnable()
        {
            Debug.Log(string.Format("---------过关{0}------", LevelData.Instance.currentShowLevel));
            TJGsa.Event("HappyModeLevel" + LevelData.Instance.currentShowLevel);
            TGAnalyzeEventHelp.AnalyzeEvent("JMendKX", null);

        }

        // Use this for initialization
        void Start()
        {
            levelText.text = "关 卡  " + LevelData.Instance.currentShowLevel;
            StartCoroutine(ShowStar());
            // At level 450 and above Next is greyed and its Button disabled; NextLevel applies the
            // same limit.
            if (LevelData.Instance.currentShowLevel >= 450)
            {
                nextButton.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f);
                nextButton.GetComponent<Button>().enabled = false;
            }

        }

        IEnumerator ShowStar()
        {
            yield return new WaitForSeconds(0.5f);
            // Runs currentStarNum times, so stars, starEffects1 and starEffects2 each need at
            // least that many elements. Stars appear 0.3s apart.
            for (int i = 0; i < LevelData.Instance.currentStarNum; i++)
            {
                yield return new WaitForSeconds(0.3f);
                stars[i].gameObject.SetActive(true);
                stars[i].localScale = Vector3.one * 1.5f;
                // The callbacks run after the loop has moved on, and the loop variable is shared
                // across iterations, so each star needs its own copy.
                int index = i;
                // Each star starts at 1.5x and grows to 2x in 0.2s. Then its two effects turn on,
                // the sound plays and it settles back to 1x in 0.3s.
                stars[i].DOScale(Vector3.one * 2, 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
                 {
                     starEffects1[index].gameObject.SetActive(true);
                     starEffects2[index].gameObject.SetActive(true);
                     SoundManger.Instance.PlaySound("Star");
                     stars[index].DOScale(Vector3.one, 0.3f).SetEase(Ease.OutSine).OnComplete(() => { });
                 });
            }
            yield return new WaitForSeconds(0.5f);
            completeSprite.gameObject.SetActive(true);
            completeSprite.localScale = Vector3.one * 3;
            completeSpriteCanvasGroup.alpha = 0;
            completeSprite.DOScale(1, 0.4f).SetEase(Ease.InCirc);
            // The fade runs over the same 0.4s as the shrink from 3x to 1x. The wait that follows
            // lets both finish before the sound plays.
            DOTween.To(() => completeSpriteCanvasGroup.alpha, x => completeSpriteCanvasGroup.alpha = x, 1, 0.4f).SetEase(Ease.InCirc);
            yield return new WaitForSeconds(0.4f);
            SoundManger.Instance.PlaySound("CompletePage");
            Debug.Log("countToShowLuckRoll:" + countToShowLuckRoll);
            countToShowLuckRoll++;
            // The first finish makes the count 1 and skips the button; the second makes it 2 and
            // shows it. The button is shown only if TJCfgCanShowAD allows ads, but it is animated
            // either way.
            if (countToShowLuckRoll % 2 == 0)
            {
                yield return new WaitForSeconds(0.3f);
                luckyButton.SetActive(TJCfgHelp.TJCfgCanShowAD());
                luckyButton.transform.localScale = Vector3.one * 0.5f;
                luckyButton.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(luckyButton.transform.DORotate(new Vector3(0, 0, 8), 0.05f).SetEase(Ease.InOutSine));
                    sequence.Append(luckyButton.transform.DORotate(new Vector3(0, 0, -8), 0.1f).SetEase(Ease.InOutSine));
                    sequence.Append(luckyButton.transform.DORotate(new Vector3(0, 0, 8), 0.1f).SetEase(Ease.InOutSine));
                    sequence.Append(luckyButton.transform.DORotate(new Vector3(0, 0, -8), 0.1f).SetEase(Ease.InOutSine));
                    sequence.Append(luckyButton.transform.DORotate(new Vector3(0, 0, 8), 0.1f).SetEase(Ease.InOutSine));
                    sequence.Append(luckyButton.transform.DORotate(new Vector3(0, 0, 0), 0.05f).SetEase(Ease.InOutSine));
                    sequence.AppendInterval(1.2f);
                    // A wobble of 0.5s followed by a 1.2s pause, repeating with no end.
                    sequence.SetLoops(-1);
                });
                yield return new WaitForSeconds(0.1f);

            }


            yield return new WaitForSeconds(0.4f);
            nextButton.gameObject.SetActive(true);
            nextButton.localScale = Vector3.zero;
            nextButton.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.3f);

            // The counter lives on WaterFactory. Here, going from 2 to 3 shows an ad and bumps the
            // count to 4, so the next ad from this path comes at 6.
            WaterFactory.checkTime++;
            if (WaterFactory.checkTime % 3 == 0)
            {
                TJAds.Param param = new TJAds.Param();
                TJAds.ShowNormal(param);
                WaterFactory.checkTime++;
            }

            // Reached only if the coroutine finishes, so leaving the screen before then skips the
            // rate count.
            RateManager.Instance.AddLevelCount();
        }

        public void LevelSelect()
        {
            SoundManger.Instance.PlaySound("Button");
            SceneManager.LoadScene("Level");
        }
        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !isBackHome)
            {
                isBackHome = true;
                Home();
            }
        }

        public void Home()
        {
            SoundManger.Instance.PlaySound("Button");
          
            FadeManager.Instance.JumpScene("LoadingHelloStar", 0.5f); 
        }

        public void Restart()
        {
            SoundManger.Instance.PlaySound("Button");
           
            FadeManager.Instance.JumpScene("Game", 0.5f);
            // The ad call follows the start of the fade to the Game scene.
            TJAds.ShowNormal();
        }

        public void Shop()
        {
            SoundManger.Instance.PlaySound("Button");
            FadeManager.Instance.JumpScene("Shop", 0.5f);
        }

      

        public void NextLevel()
        {
            // Stops currentLevel from advancing past the last level; the scene is still reloaded.
            if (LevelData.Instance.currentShowLevel < 450)
            {
                LevelData.Instance.currentLevel++;
            }
            SoundManger.Instance.PlaySound("Button");
            FadeManager.Instance.JumpScene("Game",0.5f); 

            TGAnalyzeEventHelp.AnalyzeEvent("KXnext", null);
        }
    }
}
