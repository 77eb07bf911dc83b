/*
 * Property bag with the same lyric search fields that LyricRequest reads, where SearchType decides
 * whether CacheId, MusicId with names, or KeySong and KeySinger matter.
 */
using System;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class MsgLyric
    {
        public String SongName { get; set; }
        public String SingerName { get; set; }
        public String MusicId { get; set; }
        public Int32 SearchType { get; set; }
        public String CacheId { get; set; }

        public String KeySong { get; set; }
        public String KeySinger { get; set; }

        public Int32 MusicType { get; set; }
    }
}
