/*
 * Plain property bags with no behaviour. MsgAlbum carries one song's type, id, names and a Url,
 * and MsgAlbumDownload declares no members.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class MsgAlbum
    {
        public int MusicType { get; set; }
        public string MusicId { get; set; }
        public string SongName { set; get; }
        public string SingerName { set; get; }
        public string AlbumName { set; get; }
        public string Url { set; get; }
    }

    public class MsgAlbumDownload
    {

    }
}
