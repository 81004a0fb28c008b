/*
 * Passes messages to Unity's Debug log, TJLog as plain entries, TJLogError as errors.
 */
using UnityEngine;

namespace BelviNia.Tools
{
    public class TJLogger
    {
        public void TJLog(object message)
        {
            Debug.Log(message);
        }

        public void TJLogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
