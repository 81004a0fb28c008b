/*
 * Pop-up tip that starts invisible and shrunk, grows and fades in over half a second on ShowTip,
 * and snaps back to hidden on Close.
 */
using UnityEngine;
using DG.Tweening;
namespace HappyGlass
{
 public class DDTip : MonoBehaviour
 {
  private void Awake()
  {
   GetComponent<CanvasGroup>().alpha = 0f;
   transform.localScale = Vector3.zero;
  }
  public void ShowTip()
  {
   GetComponent<CanvasGroup>().DOFade(1f, 0.5f);
   transform.DOScale(Vector3.one, 0.5f);
  }
  public void Close()
  {
   transform.localScale = Vector3.zero;
   GetComponent<CanvasGroup>().alpha = 0f;
  }
 }
}
