/*
 * Reads pass straight through to PlayerPrefs, while SetInt, SetString and DeleteKey each follow
 * their change with PlayerPrefs.Save, so every write costs one save.
 */
using UnityEngine;

namespace HappyGlass
{
    /// <summary>
    /// PlayerPrefs for the drawing-puzzle mode; every change is saved at once.
    /// </summary>
    public static class BelviniaHappyGlassHelp
    {
        /// <summary>
        /// A missing key returns defaultValue, which is 0 unless another value is given.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// HasKey tells a stored 0 apart from a missing key, which GetInt alone cannot do.
        /// </summary>
        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }
    }
}
