/*
 * Builds an album query body: the song, singer and album names are Base64-encoded, then formatted
 * into KReqAlbum with the caller's uid, session, the protocol version and QQNum.
 */
using Tencent.Win8.QQMusicHD.Core.Protocol;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    /// <summary>
    /// 专辑
    /// </summary>
    public class AlbumRequest : Request
    {
        public MsgAlbum Msg { get; set; }

        public AlbumRequest(string uid, string qqNum, string sessionId)
            : base(uid, qqNum, sessionId)
        {
        }

        /// <summary>
        /// Msg must not be null. A null name becomes an empty element, and MusicId fills the gl
        /// slot {4} without encoding; for example, a null AlbumName gives an empty album element.
        /// </summary>
        public override string GetData()
        {
            string strUrl = string.Empty;
            string xmusic = string.Empty;
            if (Msg.SongName != null)
            {
                xmusic = Base64Helper.EncodeToBase64(Msg.SongName);
            }
            string xsinger = string.Empty;
            if (Msg.SingerName != null)

            {
                xsinger = Base64Helper.EncodeToBase64(Msg.SingerName);
            }
            string xalbum = string.Empty;
            if (Msg.AlbumName != null)
            {
                xalbum = Base64Helper.EncodeToBase64(Msg.AlbumName);
            }
            strUrl = string.Format(PublicConfig.KReqAlbum, Uid, SessionId, PublicConfig.KVersion, QQNum, Msg.MusicId, xmusic, xsinger, xalbum);
            return strUrl;
        }
    }
}
