/*
 * Keeps a coin label in step with CoinData: each change event tweens the shown number from the old
 * value to the new one over one second while a looping coin sound plays.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
namespace HappyGlass
{
 public class CoinChange : MonoBehaviour
 {
  public Text coinNumText;
  public Transform coinTrans;
  private void Start()
  {
   coinNumText.text = CoinData.Instance.currentCoinNum.ToString();
  }
  private void OnEnable()
  {
   CoinData.CoinChangeEvent += CoinChangeEvent;
  }
  private void OnDisable()
  {
   CoinData.CoinChangeEvent -= CoinChangeEvent;
  }
  private void CoinChangeEvent(int oldNum, int newNum)
  {
   int num = oldNum;
   // The coroutine is started and stopped by name so that StopCoroutine(string) can end it; a new
   // change first stops any loop still running.
   StopCoroutine("PlayCoinSound");
   StartCoroutine("PlayCoinSound");
   DOTween.To(() => num, delegate (int x)
   {
    num = x;
   }, newNum, 1f).OnUpdate(delegate
    {
     coinNumText.text = num.ToString();
    }).OnComplete(delegate
     {
      StopCoroutine("PlayCoinSound");
     });
  }
  private IEnumerator PlayCoinSound()
  {
   while (true)
   {
    SoundManger.Instance.PlaySound("Coin");
    yield return new WaitForSeconds(0.07f);
   }
  }
  private void Update()
  {
  }
 }
}
