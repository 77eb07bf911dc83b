/*
 * Holds one search result row built by SearchResponse. For songs, Text1 to Text3 are the song,
 * singer and album names, with play and download URLs for three stream variants. For singers and
 * albums, Text1 is the name and SubItemNum is parsed from the item's third info field, or -2 when
 * that field is absent.
 */
using System;
using Windows.UI.Popups;
using Windows.UI.Core;
using System.Runtime.CompilerServices;
using Tencent.Win8.QQMusicHD.Core.Protocol;

namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    public class SearchItem
    {
        public String Text1 { get; set; }
        public String Text2 { get; set; }
        public String Text3 { get; set; }

        public String MusicId { get; set; }
        public int Action { get; set; }

        public int IndexCol { get; set; }
        public int Duration { get; set; }
        public String WifiMusicUrl { get; set; }
        public String WifiDownLoadUrl { get; set; }
        public String GprsMusicUrl { get; set; }
        public String GprsDownloadUrl { get; set; }
        public String M4aMusicUrl { get; set; }
        public String M4aDownloadUrl { get; set; }
        public int Size { get; set; }

        public int SubItemNum { get; set; }  //歌手和专辑

        public int GT { get; set; }

        public String Icon { get; set; }
    }
}
