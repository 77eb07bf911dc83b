/*
 * GetData returns the stored picture URI, or an empty string when it is null, and
 * ProcessGetRequest uses the result as the URL to fetch.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class ADPicDownloadRequest : Request
    {
        public string Uri { get; set; }

        public ADPicDownloadRequest(string uri)
            : base()
        {
            Uri = uri;
        }

        public override string GetData()
        {
			string url = string.Empty;
			if (Uri != null)
			{
				url = Uri;
			}
			return url;
        }
    }
}
