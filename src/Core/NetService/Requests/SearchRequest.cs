/*
 * Formats a normal search query with the keyword Base64-encoded, sending a null keyword as an
 * empty string. The constructor stores the keyword, type and index range. The template then
 * receives the session values, QQNum, the encoded keyword, StartIndex and EndIndex, so SearchType
 * is kept on the object but not sent.
 */
using System;
using Tencent.Win8.QQMusicHD.Core.Protocol;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class SearchRequest : Request
    {
        public string KeyWord { get; set; }
        public int SearchType { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }

        public SearchRequest(string keyword, int type, int sIndex, int eIndex,String uid, String qqNum, String session)
            : base(uid, qqNum, session)
        {
            KeyWord = keyword;
            SearchType = type;
            StartIndex = sIndex;
            EndIndex = eIndex;
        }

        public override String GetData()
        {
            String result = String.Empty;

            String keyword = string.Empty;
            if (KeyWord != null)
                keyword = Tencent.Win8.QQMusicHD.Core.Protocol.Base64Helper.EncodeToBase64(KeyWord);
            result = string.Format(PublicConfig.KReqSearchNormal,
                    this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, keyword, this.StartIndex, this.EndIndex);

            return result;
        }
    }
}
