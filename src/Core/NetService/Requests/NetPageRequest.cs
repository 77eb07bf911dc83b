/*
 * Formats either the home-page query or a generic page query, depending on CmdId. The home page
 * needs only the session values and QQNum. The generic query appends the numeric value of Cmd,
 * then GT, GL, Sin and Ein. Any other command yields an empty string.
 */
using System;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class NetPageRequest : Request
    {
        public CSTabCmd Cmd { get; set; }
        public String GT { get; set; }
        public String GL { get; set; }
        public Int32 Sin { get; set; }
        public Int32 Ein { get; set; }
        public NetPageRequest(String uid, String qqNum, String sessionId)
            : base(uid, qqNum, sessionId)
        {
        }

        public override String GetData()
        {
            String result = String.Empty;
            if (this.CmdId == RequestCmdId.ERequestCmdIdNetHomePage)
            {
                result = string.Format(PublicConfig.KReqHomePage, 
                    this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum);
            }
            else if (this.CmdId == RequestCmdId.ERequestCmdIdNetRequest)
            {
                // Cmd is cast to Int32, so its numeric enum value is written rather than its name.
                result = string.Format(PublicConfig.KReqNetPageRequest,
                    this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, (Int32)this.Cmd, this.GT, this.GL, this.Sin, this.Ein);
            }

            return result;
        }
    }
}
