/*
 * A shared component whose QuitGame asks the application to quit.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.Tools
{
    public class TJTools : MonoSingleton<TJTools>
    {
        public void QuitGame()
        {
            Application.Quit();
        }
    }
}
