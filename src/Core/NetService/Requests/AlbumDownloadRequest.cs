/*
 * GetData returns Msg.Url, or an empty string when Url is null; Msg itself must be set first,
 * because it is dereferenced without a check.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class AlbumDownloadRequest : Request
    {
        public MsgAlbum Msg { get; set; }

        public AlbumDownloadRequest()
        {

        }

        public override string GetData()
        {
            string url = string.Empty;
            if (Msg.Url != null)
            {
                url = Msg.Url;
            }

            return url;
        }
    }
}
