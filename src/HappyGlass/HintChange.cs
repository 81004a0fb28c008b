/*
 * Keeps a label showing the hint count. Start writes the current value, and while enabled it
 * writes each new value raised by CoinData.HintChangeEvent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HappyGlass
{
    public class HintChange : MonoBehaviour
    {
        public Text hintNumText;
        public Transform hintTrans;

        void Start()
        {
            hintNumText.text = CoinData.Instance.hintNum.ToString();
        }

        void OnEnable()
        {
            CoinData.HintChangeEvent += HintChangeEvent;
        }

        void OnDisable()
        {
            // Unsubscribing here keeps the static event from calling a disabled or destroyed
            // label.
            CoinData.HintChangeEvent -= HintChangeEvent;
        }

        void HintChangeEvent(int oldNum, int newNum)
        {

            hintNumText.text = newNum.ToString();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
