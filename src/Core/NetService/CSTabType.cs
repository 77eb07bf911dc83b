/*
 * Maps item type codes to names with explicit values 0 through 12, so reordering the members would
 * not change any member's integer value.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 条目类型，即&lt;type&gt;
    /// </summary>
    public enum CSTabType
    {
        EUnknown = 0,
        EInputBox = 1,
        EText = 2,
        ETitleLinkTXT = 3,
        ERankLinkTXT = 4,
        EMoreLinkTXT = 5,
        EMusicSubTXT = 6,
        ESingerSubTXT = 7,
        EAlbumSubTXT = 8,
        EMusicDetailTXT = 9,
        EAD = 10,
        EADPicGroup = 11,
        ELRC = 12
    }
}
