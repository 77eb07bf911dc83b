/*
 * Writes debug messages through Debug.WriteLine, which emits output only in builds defining DEBUG.
 */
using System.Diagnostics;

namespace Tencent.Win8.QQMusicHD.Utility
{
    public class LogUtility
    {
        /// <summary>
        /// 输出调试日志
        /// </summary>
        public static void Log(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
