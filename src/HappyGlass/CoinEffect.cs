/*
 * Plays a coin burst: the coins reset to the centre, spread out to their own positions, then one
 * by one fly to a target's world position, and finally the panel fades out.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
namespace HappyGlass
{
 public class CoinEffect : MonoBehaviour
 {
  public Transform[] coinSprites;
  /// <summary>
  /// Needs at least as many entries as coinSprites, matched by index.
  /// </summary>
  public Vector3[] firstPositons;
  public Vector3 secendPositon;
  public Transform targetCoinTrans;
  public GameObject panel;
  public CanvasGroup panelAlpha;
  private void Start()
  {
   secendPositon = targetCoinTrans.position;
  }
  public void PlayEffect()
  {
   Debug.Log("Play Coin Effect");
   panelAlpha.alpha = 1f;
   StartCoroutine(WaitForSecond());
  }
  private IEnumerator WaitForSecond()
  {
   foreach (Transform coinSprite in coinSprites)
   {
    coinSprite.localPosition = Vector3.zero;
   }
   for (int i = 0; i < coinSprites.Length; i++)
   {
    coinSprites[i].DOLocalMove(firstPositons[i], 0.7f + Random.Range(-0.1f, 0.1f)).SetEase(Ease.OutCubic);
   }
   yield return new WaitForSeconds(0.5f);
   // With 10 coins this loop takes 0.5 seconds, and the fade begins 0.5 seconds after the last
   // coin leaves.
   for (int i = 0; i < coinSprites.Length; i++)
   {
    yield return new WaitForSeconds(0.05f);
    coinSprites[i].DOMove(secendPositon, 0.5f).SetEase(Ease.InCubic);
   }
   yield return new WaitForSeconds(0.5f);
   DOTween.To(() => panelAlpha.alpha, delegate (float x)
   {
    panelAlpha.alpha = x;
   }, 0f, 0.3f);
  }
 }
}
