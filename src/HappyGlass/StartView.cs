using UnityEngine;

namespace HappyGlass
{
    /// <summary>
    /// The mode's start screen.
    /// </summary>
    public class StartView : MonoBehaviour
    {
    }
}
