/*
 * Lists favorites response outcomes in login, directory-pull and item-pull groups; with no
 * explicit values, LoginSucess is 0 and GetItemFailed is 12.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 收藏返回状态
    /// </summary>
    public enum FavoResponseStatus
    {
        LoginSucess,
        LoginFailed,
        NeedSecureCode,
        LoginForbidden,
        LoginPWFail,
        LoginFreqError,
        LoginPWError,
        LoginQQNumError,
        LoginStatusUnknown,
        PullDirSucess,
        PullDirFailed,
        GetAllItem,
        GetItemFailed
    }
}
