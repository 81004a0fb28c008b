/*
 * Runs a reward wheel whose spins are paid for with rewarded video ads. When an ad grants its
 * reward, the callback draws a random value, finds its slot in the cumulative probability table
 * and calls RotateToValue. That method tweens the wheel onto the slot and, when the tween ends,
 * updates the buttons and starts ShowGetRewardPanel, which credits coins or hints to CoinData.
 * isPause is shared by all of these methods: it is false while the wheel spins and blocks new
 * spins and closing until the tween completes.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TJSDK;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TJ.DevKit.Sdk.Gsa;
using TJ.DevKit.Sdk;
using TJ.DevKit.Sdk.Ads;
namespace HappyGlass
{
    /// <summary>
    /// 幸运转盘
    /// </summary>
    public class LuckyRoll : MonoBehaviour
    {
        public GameObject panel;

        //记录各个奖池金币出现的概率
        private float[] probabilityArr = { 0, 30, 45, 49, 50, 75, 85, 100 };
        /// <summary>
        /// Parallel to rewardTypeArr and stringArr by index: the amount granted for each slot.
        /// </summary>
        private int[] rewardNumArr = { 25, 100, 250, 1, 50, 150, 1 };
        /// <summary>
        /// Type 1 adds the amount to coins and type 2 adds it to hints.
        /// </summary>
        private int[] rewardTypeArr = { 1, 1, 1, 2, 1, 1, 2 };
        private string[] stringArr = { "25金币", "100金币", "250金币", "1个提示", "50金币", "150金币", "1个提示" };

        public Transform rewardPanel;

        private float mDelta = 2f;

        private float mInitSpeed;

        /// <summary>
        /// True when the wheel is idle. Spin requests and ClosePanel only act while it is true.
        /// </summary>
        private bool isPause = true;
        public GameObject luckyButton;
        public GameObject startButton;
        public GameObject adButton;
        public GameObject getRewardPanel;
        public Text rewardContext;
        private int rotationTimes = 0;
        public GameObject getRewardPanelSpriteCoin;
        public GameObject getRewardPanelSpriteHint;
        public CoinEffect effect;

        /// <summary>
        /// After this many spins, the ad and lucky buttons are hidden and the panel closes itself
        /// once the reward is shown.
        /// </summary>
        private const int RotationMaxCount = 1;

        private bool hasClickLuckRoll;

        private void Start()
        {
            
        }
        private void OnDestroy()
        {
            
        }
        /// <summary>
        /// 旋转到 X 角度
        /// </summary>
        /// <param name="index"></param>
        private void RotateToValue(int index)
        {
            //保留7圈的基础值 加上对应奖池的角度
            var endValue = 360 * 7 + 360f / 7 * index + UnityEngine.Random.Range(5f, 360f / 7 - 5f);

            // Negated so that the wheel turns clockwise around the z axis. For index 2 with an
            // offset of 20, it rotates by -(2520 + 102.86 + 20) ≈ -2642.9 degrees.
            endValue = -endValue;
            // The reward text is set before the spin starts, but it only appears when the reward
            // panel opens.
            rewardContext.text = "恭喜你获得" + stringArr[index];

            // The tween runs for 6 seconds and eases out, so the wheel slows to a stop over the
            // chosen slot.
            rewardPanel.DOBlendableLocalRotateBy(Vector3.forward * endValue, 6, RotateMode.WorldAxisAdd).SetEase(Ease.OutCubic).OnComplete(delegate
            {
                // The wheel becomes idle again only here, which lets the buttons and ClosePanel
                // work once more.
                isPause = true;
                rotationTimes++;
                startButton.SetActive(false);
                adButton.SetActive(rotationTimes < RotationMaxCount);
                luckyButton.SetActive(rotationTimes < RotationMaxCount);
                StartCoroutine(ShowGetRewardPanel(index));
                if (rotationTimes == 1)
                {
                    //领取第一次幸运转盘时统计事件
                    TJGsa.Event(new TJGsa.Param { id = "zd1" });
                }else if (rotationTimes == 2)
                {
                    //领取第二次幸运转盘时统计事件
                    TJGsa.Event(new TJGsa.Param { id = "zd2" });
                }
                else if (rotationTimes == 3)
                {
                    //领取第三次幸运转盘时统计事件
                    TJGsa.Event(new TJGsa.Param { id = "zd3" });
                }
            });
        }

        private IEnumerator ShowGetRewardPanel(int index)
        {
            // Waits half a second after the wheel stops before the reward panel appears.
            yield return new WaitForSeconds(0.5f);
            getRewardPanelSpriteCoin.SetActive(rewardTypeArr[index] == 1);
            getRewardPanelSpriteHint.SetActive(rewardTypeArr[index] == 2);
            getRewardPanel.SetActive(true);
            if (rewardTypeArr[index] == 1)
            {
                // For coins, the coin effect plays first and the coins are added 0.8 s after it
                // starts. Hints are added at once.
                yield return new WaitForSeconds(0.3f);
                effect.PlayEffect();
                yield return new WaitForSeconds(0.8f);
                CoinData.Instance.currentCoinNum += rewardNumArr[index];
            }
            else if (rewardTypeArr[index] == 2)
            {
                CoinData.Instance.hintNum += rewardNumArr[index];
            }

            // Closes the panel after the reward is credited once the spin limit is reached.
            // isPause is already true here, so the close goes through.
            if (rotationTimes >= RotationMaxCount)
            {
                ClosePanel();
            }
        }

        public void HideGetRewardPanel()
        {
            getRewardPanel.SetActive(false);
        }

        /// <summary>
        /// 打开幸运转盘面板
        /// </summary>
        public void OpenPanel()
        {
            TJGsa.Event(new TJGsa.Param { id = "end_turn" });
            panel.SetActive(true);
            // Opening the panel immediately asks for a rewarded ad to spin the wheel.
            OnClick();
        }

        /// <summary>
        /// 关闭幸运转盘面板
        /// </summary>
        public void ClosePanel()
        {
            if (isPause)
            {
                panel.SetActive(false);
            }
        }

        public void OnClick()
        {
            if (isPause)
            {
                var param = new TJAds.Param();
                //发放奖励回调
                param.cbi.Add(TJ.DevKit.EventType.发放奖励,
                    delegate
                    {
                        hasClickLuckRoll = true;

                        // Resets a counter held in FinishManager when the spin is granted.
                        FinishManager.countToShowLuckRoll_huawei = 0;
                        TJGsa.Event(new TJGsa.Param { id = "turn" });
                        // Resetting the angle to zero makes the relative rotation land on the
                        // right slot. Without it, the previous spin's angle would offset the new
                        // result.
                        rewardPanel.localEulerAngles = Vector3.zero;
                        // Random.Range with floats can return 100 itself, which would match no slot;
                        // % 100 turns it into 0.
                        var value = Random.Range(0f, 100f) % 100;
                        // Exactly one slot matches, because the ranges meet without overlap and
                        // the value stays below 100.
                        for (var i = 0; i < probabilityArr.Length - 1; i++)
                        {
                            Debug.Log($"------随机值{value}--次数{i}----");

                            if (value >= probabilityArr[i] && value < probabilityArr[i + 1])
                            {
                                RotateToValue(i);
                                Debug.Log($"------旋转次数{i}------");
                            }
                        }
                        // Cleared after RotateToValue has started the tween, so other clicks are
                        // ignored until it completes.
                        isPause = false;
                    });

                //没有广告提示
                param.cbi.Add(TJ.DevKit.EventType.没有广告, delegate { TJSDKBase.Instance.ShowToast("暂无广告"); });
                // Both callbacks are registered before the ad is requested. Without an ad, only a
                // toast is shown and the wheel stays idle.
                TJAds.ShowReward(param);

                TGAnalyzeEventHelp.AnalyzeEvent("KXfree");
            }
        }

        /// <summary>
        /// 看广告获奖
        /// </summary>
        public void AdClick()
        {
            if (isPause)
            {
                var param = new TJAds.Param();
                //发放奖励回调
                param.cbi.Add(TJ.DevKit.EventType.发放奖励,
                    delegate
                    {
                        // The event id includes the number of spins made so far, for example
                        // "turn_again_1".
                        TJGsa.Event(new TJGsa.Param { id = "turn_again_" + rotationTimes });
                        rewardPanel.localEulerAngles = Vector3.zero;
                        // Uses the same draw and slot search as OnClick.
                        var value = Random.Range(0f, 100f) % 100;
                        for (var i = 0; i < probabilityArr.Length - 1; i++)
                        {
                            Debug.Log($"------随机值{value}--次数{i}----");

                            if (value >= probabilityArr[i] && value < probabilityArr[i + 1])
                            {
                                RotateToValue(i);
                                Debug.Log($"------旋转次数{i}------");
                            }
                        }
                        isPause = false;
                    });

                //没有广告提示
                param.cbi.Add(TJ.DevKit.EventType.没有广告, delegate { TJSDKBase.Instance.ShowToast("暂无广告"); });
                TJAds.ShowReward(param);
            }
        }
    }
}
