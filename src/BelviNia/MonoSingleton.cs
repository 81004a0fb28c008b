using UnityEngine;

namespace BelviNia
{
    /// <summary>
    /// The scene's one T, else a new object with T; kept across scenes (HappyGlass.Five.Singleton).
    /// </summary>
    public class MonoSingleton<T> : HappyGlass.Five.Singleton<T> where T : Component
    {
    }
}
