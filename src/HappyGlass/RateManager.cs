using HappyGlass.Five;

namespace HappyGlass
{
    /// <summary>
    /// Counts finished levels and restarts for the rating prompt.
    /// </summary>
    public class RateManager : Singleton<RateManager>
    {
        public void AddLevelCount()
        {
            BelviniaHappyGlassHelp.SetInt("RateLevelCount", BelviniaHappyGlassHelp.GetInt("RateLevelCount") + 1);
        }

        public void AddRestartCount()
        {
            BelviniaHappyGlassHelp.SetInt("RateRestartCount", BelviniaHappyGlassHelp.GetInt("RateRestartCount") + 1);
        }
    }
}
