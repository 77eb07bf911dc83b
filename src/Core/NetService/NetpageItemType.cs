/*
 * Names view kinds for network page items; values follow declaration order, from Search at 0 to
 * ADPicGroup at 10.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 网络页面视图类型
    /// </summary>
    public enum NetpageItemType
    {
        Search,
        PureText,
        Link,
        Billboard,
        MoreLink,
        SongSLine,
        Singer,
        Album,
        SongDLine,
        Pic,
        ADPicGroup
    }
}
