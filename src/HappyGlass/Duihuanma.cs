/*
 * Redeem-gift panel: Show opens it with an empty tip, and Cancel hides it, returns to the Start
 * scene if a gift was marked as received, and calls TJAds.ShowNormal. Most gift flags persist in
 * the BelviniaHappyGlassHelp store as bool strings, and IntParse turns text into numbers with a
 * fallback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace HappyGlass
{
    public class Duihuanma : MonoBehaviour
    {
        public Button GiftPanelBackBtn;
        public Button ConfirmBtn;
        public InputField Input;
        public Text TipText;
        public GameObject panel;
        public StartView startView;
        public bool isGet;

        public const int REDEEM_CD = 10;
        public const string REDEEM_KEY = "Redeem";

        public static bool HasGive_4_HintGift
        {
            // Stored as "True" or "False" by bool.ToString and read with bool.Parse, which throws
            // on any other text; a missing key falls back to "False".
            get { return bool.Parse(BelviniaHappyGlassHelp.GetString("HasGive_4_HintGift", bool.FalseString)); }
            set
            {
                BelviniaHappyGlassHelp.SetString("HasGive_4_HintGift", value.ToString());
                Debug.Log("HasGive_4_HintGift");
            }
        }
        /// <summary>
        /// Plain static fields, unlike the neighbouring flags: they are not saved and start as
        /// false in each new run.
        /// </summary>
        public static bool HasGive_200_CoinGift;
        public static bool HasGive_300_CoinGift;
        public static bool HasGive_500_CoinGift
        {
            get { return bool.Parse(BelviniaHappyGlassHelp.GetString("HasGive_500_CoinGift", bool.FalseString)); }
            set
            {
                BelviniaHappyGlassHelp.SetString("HasGive_500_CoinGift", value.ToString());
                Debug.Log("HasGive_500_CoinGift");
            }
        }
        public static bool HasGive_1_HintGift
        {
            get { return bool.Parse(BelviniaHappyGlassHelp.GetString("HasGive_1_HintGift", bool.FalseString)); }
            set
            {
                BelviniaHappyGlassHelp.SetString("HasGive_1_HintGift", value.ToString());
                Debug.Log("HasGive_1_HintGift");
            }
        }
        public static bool HasGive_12_PencilGift
        {
            get { return bool.Parse(BelviniaHappyGlassHelp.GetString("HasGive_12_PencilGift", bool.FalseString)); }
            set { BelviniaHappyGlassHelp.SetString("HasGive_12_PencilGift", value.ToString()); }
        }
        public static bool HasGive_11_PencilGift
        {
            get { return bool.Parse(BelviniaHappyGlassHelp.GetString("HasGive_11_PencilGift", bool.FalseString)); }
            set { BelviniaHappyGlassHelp.SetString("HasGive_11_PencilGift", value.ToString()); }
        }

        void Start()
        {
        }

        public static int IntParse(string value, int defaultValue = 0)
        {
            // Null, empty and unparsable text return defaultValue; " 42 " parses to 42 after Trim,
            // and a value beyond the int range such as "9999999999" fails TryParse and also gives
            // the default.
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            value = value.Trim();

            int result;
            if (int.TryParse(value, out result))
            {
                return result;
            }
            return defaultValue;
        }
        public void Show()
        {
            panel.SetActive(true);
            TipText.text = string.Empty;
        }
        public void Cancel()
        {
            panel.SetActive(false);
            // The flag is cleared before the scene change, so the jump happens only once per gift.
            if (isGet)
            {
                isGet = false;
                FadeManager.Instance.JumpScene("Start", 0.5f);
            }
            // Runs whether or not the scene changes.
            TJAds.ShowNormal();
        }
        public void ExchangeGift()
        {
        }

        private void ShowExtraAd()
        {
        }
    }
}
