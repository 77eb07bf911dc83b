namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 请求方式
    /// </summary>
    public enum RequestType
    {
        EPost
    }
}
