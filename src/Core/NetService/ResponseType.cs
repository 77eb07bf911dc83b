namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 返回类型
    /// </summary>
    public enum ResponseType
    {
    }
}
