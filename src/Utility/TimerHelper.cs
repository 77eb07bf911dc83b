/*
 * Schedules a one-shot delayed callback without blocking the caller.
 */
using System;
using System.Threading.Tasks;

namespace Tencent.Win8.QQMusicHD.Utility
{
    public class TimerHelper
    {
        /// <summary>
        /// 在线程池上，间隔时间到后执行一次action
        /// </summary>
        public static void OnThreadPoolTimer(TimeSpan interval, Action action)
        {
            // Continuing on TaskScheduler.Default puts action on a thread pool thread, not the
            // caller's context or UI thread.
            Task.Delay(interval).ContinueWith(task => action(), TaskScheduler.Default);
        }
    }
}
