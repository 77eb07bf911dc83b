/*
 * Property bag for a search: keyword, singer, account number and search type, plus the Total, Sin,
 * Ein, GT and GL values.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class MsgSearch
    {
        public int Total { get; set; }
        public int Sin { get; set; }
        public int Ein { get; set; }

        public string KeyWord { get; set; }
        public string QQNum { get; set; }
        public string Singer { get; set; }
        public int GT { get; set; }
        public string GL { get; set; }
        public int SearchType { get; set; }
    }
}
