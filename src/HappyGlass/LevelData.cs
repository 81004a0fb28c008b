using HappyGlass.Five;
using HappyGlass.Water;

namespace HappyGlass
{
    /// <summary>
    /// The level being played, kept across scenes.
    /// </summary>
    public class LevelData : Singleton<LevelData>
    {
        private const string BANNER_KEY = "GameBanner";
        private const int BANNER_CD = 1;    //关卡内banner间隔，分钟

        /// <summary>0-based; PreLevel and NextLevel change it.</summary>
        public int currentLevel;
        public int currentStarNum;

        public int currentShowLevel
        {
            get { return currentLevel + 1; }
        }

        /// <summary>The ink the level on screen allows.</summary>
        public float GetInk()
        {
            return FindObjectOfType<Metadata>().data.ink;
        }

        /// <summary>True when the in-game banner's cool-down is over; the next cool-down starts then.</summary>
        public bool CheckBannerCDTime()
        {
            if (!AdsTimeManager.Instance.CdOver(BANNER_KEY, BANNER_CD))
            {
                return false;
            }
            AdsTimeManager.Instance.SetTimer(BANNER_KEY);
            return true;
        }
    }
}
