/*
 * Defines item action codes; only the zero-valued unknown action exists.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 条目动作，即&lt;act&gt;
    /// </summary>
    public enum CSTabAction
    {
        EUnkownAction = 0
    }
}
