/*
 * Screen-fade overlay: on load it holds an opaque dark mask briefly and then fades it out, and
 * JumpScene fades the mask in before loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace HappyGlass
{
    public class FadeManager : MonoBehaviour
    {
        public static FadeManager Instance;
        public Image Mask;
        public void Awake()
        {
            Instance = this;
            Mask.color = new Color(0.1f, 0.1f, 0.1f, 1.0f);
            Mask.gameObject.SetActive(true);
            // Fading from alpha 1 to 1 just holds the mask for 0.5 seconds before the 0.3-second
            // fade-out.
            Mask.DOFade(1.0f, 0.5f).OnComplete(() =>
            {

                Mask.DOFade(0.0f, 0.3f).OnComplete(() =>
                {

                    Mask.gameObject.SetActive(false);
                });

            });
        }

        public void JumpScene(string sceneName, float time = 0.5f)
        {
            Mask.color = new Color(0.1f, 0.1f, 0.1f, 0.0f);
            Mask.gameObject.SetActive(true);

            // Only half of time is used, so the default 0.5 fades in over 0.25 seconds.
            Mask.DOFade(1.0f, time / 2).OnComplete(() =>
            {
                SceneManager.LoadScene(sceneName);
            });
        }
    }
}
