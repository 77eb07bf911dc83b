/*
 * Builds a lyric query whose shape depends on SearchType. Type 2 with a CacheId asks by cache id.
 * Type 1 sends MusicId with the Base64-encoded SongName and SingerName. Type 0 sends an empty
 * music id with the Base64-encoded KeySong and KeySinger. Null text fields are sent as empty
 * strings rather than encoded. Any other SearchType, or type 2 without a CacheId, produces an
 * empty string. AlbumName, Lyric, HasLyric and MusicType are not read by GetData.
 */
using System;
using Tencent.Win8.QQMusicHD.Core.Protocol;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class LyricRequest : Request
    {
        public String SongName { get; set; }
        public String SingerName { get; set; }
        public String AlbumName { get; set; }

        public String MusicId { get; set; }
        public String Lyric { set; get; }
        public Int32 SearchType { get; set; }
        public Boolean HasLyric { get; set; }
        public String CacheId { get; set; }

        public String KeySong { get; set; }
        public String KeySinger { get; set; }

        public Int32 MusicType { get; set; }
        public LyricRequest(String uid, String qqNum, String sessionId)
            : base(uid, qqNum, sessionId)
        {
        }

        public override String GetData()
        {
            String result = String.Empty;

            // When SearchType is 2 but CacheId is null, neither later branch matches, so the
            // result stays empty.
            if (this.SearchType == 2 && this.CacheId != null)
            {
                result = string.Format(PublicConfig.KReqLyricCacheid,
                   this.Uid, this.SessionId, PublicConfig.KVersion,this.QQNum, this.CacheId);
            }
            else if (this.SearchType == 1)
            {
                String sName = string.Empty;
                if (SongName != null)
                    sName = Tencent.Win8.QQMusicHD.Core.Protocol.Base64Helper.EncodeToBase64(this.SongName);
                String singer = string.Empty;
                if (SingerName != null)
                    singer = Tencent.Win8.QQMusicHD.Core.Protocol.Base64Helper.EncodeToBase64(this.SingerName);
                // Types 1 and 0 share the KReqLyric template, and SearchType itself is written as
                // argument {4} so the two forms differ in the request text.
                result = string.Format(PublicConfig.KReqLyric,
                    this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.SearchType, this.MusicId, sName, singer);
            }
            else if (this.SearchType == 0)
            {
                String keySong = string.Empty;
                if (KeySong != null)
                    keySong = Tencent.Win8.QQMusicHD.Core.Protocol.Base64Helper.EncodeToBase64(this.KeySong);
                String keySinger = string.Empty;
                if (KeySinger != null)
                    keySinger = Tencent.Win8.QQMusicHD.Core.Protocol.Base64Helper.EncodeToBase64(this.KeySinger);
                result = string.Format(PublicConfig.KReqLyric,
                    this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.SearchType, string.Empty, keySong, keySinger);
            }

            return result;
        }
    }
}
