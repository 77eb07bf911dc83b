/*
 * Holds static read-only configuration: service endpoints, the protocol version sent with
 * requests, placeholder values for unknown fields, and XML templates that requests fill in with
 * string.Format. The full templates start with uid, sid, v and qq in slots {0} to {3}. The
 * favourites strings are fragments: only KReqFavoStart opens root and favor, and only KReqFavoEnd
 * closes them. string.Format inserts values verbatim, and AlbumRequest passes its names through
 * Base64Helper before formatting.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// Has only static fields, so an instance carries no state of its own.
    /// </summary>
    public class PublicConfig
    {
        /// <summary>
        /// ProcessPostRequest sends every POST body to this single endpoint, whatever cid the body
        /// carries.
        /// </summary>
        public static readonly string hostService = "https://service.example/playerSvr/xp";

        //上报日志
        public static readonly string feedBackService = "http://web.example/webapp_music/zxcv/feed_client.jsp";

        //小尾巴统计
        public static readonly string statService = "http://web.example/webapp_music/zxcv/user_stat.jsp";

        //解析的版本号
        public static readonly int KVersion = 135;

        //@cid=112查询专辑信息中必选的唯一标识，唯一确定，不允许修改，不允许为空
        public static readonly string KLcId = "YOUR_LC_ID";

        /// <summary>
        /// The three Unknown name placeholders share one value, so a match against them cannot tell
        /// which field was missing.
        /// </summary>
        public static readonly string KUnknownUID = "UnknownUserId";
        public static readonly string KForbidden = "FORBIDDEN";
        public static readonly string KUnknownSongName = "Unknown";
        public static readonly string KUnknownSingerName = "Unknown";
        public static readonly string KUnknownAlbumName = "Unknown";

        // cid 100
        public static readonly string KReqSession =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?><root><uid>{0}</uid><sid></sid><v>{1}</v><qq>{2}</qq><cid>100</cid><eno>{3}</eno><mt>{4}</mt></root>";
        // cid 112
        public static readonly string KReqAlbum =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>112</cid><gl>{4}</gl><music>{5}</music><singer>{6}</singer><album>{7}</album></root>";
        // cid 111
        public static readonly string KReqLyric =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>111</cid><gt>{4}</gt><gl>{5}</gl><music>{6}</music><singer>{7}</singer></root>";
        // cid 111
        public static readonly string KReqLyric2 =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>111</cid><gt>{4}</gt><music>{5}</music></root>";
        // cid 111
        public static readonly string KReqLyricCacheid =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>111</cid><cacheid>{4}</cacheid></root>";
        // cid 110
        public static readonly string KReqSearchNormal =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>110</cid><music>{4}</music><sin>{5}</sin><ein>{6}</ein></root>";

        // cid 101 首页
        public static readonly string KReqHomePage =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>101</cid><gt>0</gt><gl>0</gl></root>";
        /// <summary>
        /// Has the same layout as the music list templates, with gt and gl fixed in the text,
        /// leaving sin and ein as {4} and {5}.
        /// </summary>
        public static readonly string KReqRecommend =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>14</gt><gl>5</gl><sin>{4}</sin><ein>{5}</ein></root>";
        /// <summary>
        /// The general form, with cid, gt, gl, sin and ein in slots {4} to {8}. Formatting it with
        /// cid 102, gt 9 and gl 5 gives the same XML as KReqMusicListNewSongs.
        /// </summary>
        public static readonly string KReqNetPageRequest =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>{4}</cid><gt>{5}</gt><gl>{6}</gl><sin>{7}</sin><ein>{8}</ein></root>";
        /// <summary>
        /// gt and gl are slots {4} and {5}, which moves sin and ein to {6} and {7}, unlike the
        /// fixed templates where sin is {4}.
        /// </summary>
        public static readonly string KReqMusicBoard =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>{4}</gt><gl>{5}</gl><sin>{6}</sin><ein>{7}</ein></root>";
        /// <summary>
        /// This template and the ones after it differ only in their fixed gt and gl values; each
        /// takes uid, sid, v, qq, sin and ein as {0} to {5}.
        /// </summary>
        public static readonly string KReqMusicListNewSongs =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>9</gt><gl>5</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListSongs =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>9</gt><gl>0</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListJap =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>9</gt><gl>2</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListEA =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>9</gt><gl>3</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListDance =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>1</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListMovie =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>4</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListGuangDong =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>7</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListLight =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>12</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListRock =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>13</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListChildren =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>22</gl><sin>{4}</sin><ein>{5}</ein></root>";
        public static readonly string KReqMusicListWorld =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>10</gl><sin>{4}</sin><ein>{5}</ein></root>";
            public static readonly string KReqMusicListGames =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><qq>{3}</qq><cid>102</cid><gt>11</gt><gl>23</gl><sin>{4}</sin><ein>{5}</ein></root>";
        
        /// <summary>
        /// Unlike the other templates, this start has no qq element and no closing tags; the qq,
        /// pass, skey/scode and auth fragments add credentials, and the XML is only well formed
        /// once KReqFavoEnd is appended.
        /// </summary>
        public static readonly string KReqFavoStart = "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><uid>{0}</uid><sid>{1}</sid><v>{2}</v><cid>113</cid><favor><seq>{3}</seq>";
        public static readonly string KReqFavoType = "<reqtype>{0}</reqtype>";
        public static readonly string KReqFavoQQ = "<qq>{0}</qq>";
        public static readonly string KReqFavoPwd = "<pass>{0}</pass>";
        public static readonly string KReqFavoSecureKey = "<skey>{0}</skey><scode>{1}</scode>";
        public static readonly string KReqFavoAuthInfo = "<auth>{0}</auth>";
        public static readonly string KReqFavoDirCount = "<dc>{0}</dc>";
        /// <summary>
        /// Holds one directory id and version pair; KReqFavoDirCount carries a count in its dc
        /// element.
        /// </summary>
        public static readonly string KReqFavoDir = "<d><id>{0}</id><dv>{1}</dv></d>";
        /// <summary>
        /// Closes the favor and root elements that KReqFavoStart opens.
        /// </summary>
        public static readonly string KReqFavoEnd = "</favor></root>";
    }
}
