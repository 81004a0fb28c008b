/*
 * Unlocking look skin 3 stores 1 under the key "Look3".
 */
namespace HappyGlass
{
    /// <summary>
    /// Look skins.
    /// </summary>
    public static class ShopLook
    {
        public static void Unlock(int index)
        {
            BelviniaHappyGlassHelp.SetInt("Look" + index, 1);
        }
    }
}
