namespace HappyGlass
{
    /// <summary>
    /// Water skins.
    /// </summary>
    public static class ShopWater
    {
        public static void Unlock(int index)
        {
            BelviniaHappyGlassHelp.SetInt("Water" + index, 1);
        }

        /// <summary>A skin given with a purchase.</summary>
        public static void FreeUnlock(int index)
        {
            Unlock(index);
        }
    }
}
