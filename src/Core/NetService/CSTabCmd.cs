/*
 * Defines item target command codes; only the zero-valued unknown command exists.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 条目目标命令，即&lt;cid&gt;
    /// </summary>
    public enum CSTabCmd
    {
        EUnkownCmd = 0
    }
}
