using System.Runtime.InteropServices;

using UnityEngine;

using BelviNia.Tools;

namespace BelviNia.TJIOS
{
    /// <summary>
    /// IOS本地消息推送
    /// </summary>
    public class LocalPush : MonoSingleton<LocalPush>
    {
        /// <summary>
        /// 通知推送
        /// </summary>
        [DllImport("__Internal")]
        static extern void registerLocalNotification(int notifyTime, string message);

        /// <summary>
        /// 取消推送
        /// </summary>
        [DllImport("__Internal")]
        static extern void cancelLocalNotification();

        /// <summary>
        /// 本地推送 
        /// </summary>
        /// <param name="notifyTime">预期推送时间间隔 单位：s</param>
        /// <param name="message">推送消息</param>
        public void RegisterLocalNotification(int notifyTime, string message)
        {
            // __Internal entry points exist only when linked into the iOS app binary. In the
            // editor or on Android, these calls fail at runtime.
            registerLocalNotification(notifyTime, message);
        }

        /// <summary>
        /// 取消推送
        /// </summary>
        public void CancelLocalNotification()
        {
            cancelLocalNotification();
        }
    }
}
