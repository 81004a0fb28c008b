namespace HappyGlass
{
    /// <summary>
    /// Counters of completions and retries; they last until the program ends.
    /// </summary>
    public static class WaterFactory
    {
        public static int checkTime;
        public static int failCount;
    }
}
