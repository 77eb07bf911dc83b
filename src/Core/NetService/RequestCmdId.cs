/*
 * Enumerates network request kinds, from favorites login, directory and item requests to board,
 * recommendation, genre and net page requests. Values are implicit, so inserting a member shifts
 * the integer value of every member after it.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 网络请求类型
    /// </summary>
    public enum RequestCmdId
    {
        ERequestCmdIdUnknown,
        ERequestCmdFavoLogin,
        ERequestCmdFavoDir,
        ERequestCmdFavoItem,
        ERequestCmdIdBoard,
        EReqRecommend,
        ERequestCmdIdNewSongs,
        ERequestCmdIdSongs,
        ERequestCmdIdJap,
        ERequestCmdIdEA,
        ERequestCmdIdDance,
        ERequestCmdIdMovie,
        ERequestCmdIdGuangDong,
        ERequestCmdIdLight,
        ERequestCmdIdRock,
        ERequestCmdIdChildren,
        ERequestCmdIdWorld,
        ERequestCmdIdGames,
        ERequestCmdIdNetHomePage,
        ERequestCmdIdNetRequest
    }
}
