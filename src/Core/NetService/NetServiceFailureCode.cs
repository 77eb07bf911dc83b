/*
 * Distinguishes HTTP failures (value 0) from timeouts (value 1) for failed requests.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 请求失败原因
    /// </summary>
    public enum NetServiceFailureCode
    {
        HttpError,
        TimeOut
    }
}
