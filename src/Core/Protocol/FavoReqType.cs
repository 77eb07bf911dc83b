/*
 * Numbers favorites request kinds explicitly from 1 to 4, leaving no member at default 0.
 */
namespace Tencent.Win8.QQMusicHD.Core.Protocol
{
    /// <summary>
    /// 收藏请求类型，作为&lt;reqtype&gt;发送
    /// </summary>
    public enum FavoReqType
    {
        EFavoReqLogin = 1,
        EFavoReqLoginScode = 2,
        EFavoReqPullDir = 3,
        EFavoReqPullItems = 4
    }
}
