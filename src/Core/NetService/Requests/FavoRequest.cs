/*
 * Builds the text body of a favourites request by joining PublicConfig format strings, and picks
 * the layout from the inherited CmdId. A login command writes the type, account number and
 * password. It adds the SKey/SCode pair only when both are non-empty. A pull-items command sends
 * Auth and one directory entry for DirId, and a pull-directory command sends Auth with a directory
 * count of zero. Each layout opens with KReqFavoStart, filled from Uid, SessionId, the client
 * version and Seq, and closes with KReqFavoEnd. Any other command, or a login with a null
 * Password, yields an empty string.
 */
using System;
using System.Linq;
using System.Text;
using Tencent.Win8.QQMusicHD.Core.Protocol;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class FavoRequest : Request
    {
        /// <summary>
        /// 主要用于绑定发送和接受,
        /// </summary>
        public Int32 Seq { get; set; }
        public String QQ { get; set; }
        public String Password { get; set; }
        public String Auth { get; set; }
        public String SKey { get; set; }
        public String SCode { get; set; }
        public String DirId { get; set; }
        public Int32 MusicType { get; set; }

        public FavoRequest(String uid, String qqNum, String sessionId):
            base(uid, qqNum, sessionId)
        {
        }

        public override String GetData()
        {
            String result = String.Empty;
            FavoReqType reqType = FavoReqType.EFavoReqLogin;
            RequestCmdId cmd = this.CmdId;
            StringBuilder sb = new StringBuilder();
            // With Password null the login command matches none of the branches below, so GetData
            // returns an empty string rather than a request without a password.
            if ((cmd == RequestCmdId.ERequestCmdFavoLogin) && this.Password != null)
            {
                // 第一步：构造基础参数
                sb.Append(string.Format(PublicConfig.KReqFavoStart, this.Uid, this.SessionId, PublicConfig.KVersion, this.Seq));
                // 登录:检测登录状态
                reqType = FavoReqType.EFavoReqLogin;
                // SKey and SCode must both be non-null and non-empty to switch to the secure-code
                // login type. If only one is set, the plain login type is sent and neither value
                // is written.
                if (this.SKey != null && this.SKey.Length > 0 && this.SCode != null && this.SCode.Length > 0)
                {// 验证码不为空
                    reqType = FavoReqType.EFavoReqLoginScode;
                }
                // 登录:主要是用户名密码
                sb.AppendFormat(PublicConfig.KReqFavoType, (Int32)reqType);
                sb.AppendFormat(PublicConfig.KReqFavoQQ, this.QQ);
                sb.AppendFormat(PublicConfig.KReqFavoPwd, this.Password);
                // 登录:验证码
                if (reqType == FavoReqType.EFavoReqLoginScode)
                {
                    sb.AppendFormat(PublicConfig.KReqFavoSecureKey, this.SKey, this.SCode);
                }
                // Login declares a directory count of zero, so no directory entries follow before
                // the end marker.
                sb.AppendFormat(PublicConfig.KReqFavoDirCount, 0);
                // 拉取结束
                sb.AppendFormat(PublicConfig.KReqFavoEnd);
            }
            else if (cmd == RequestCmdId.ERequestCmdFavoItem)
            {
                sb.Append(string.Format(PublicConfig.KReqFavoStart, this.Uid, this.SessionId, PublicConfig.KVersion, this.Seq));

                reqType = FavoReqType.EFavoReqPullItems;
                sb.AppendFormat(PublicConfig.KReqFavoType, (Int32)reqType);
                sb.AppendFormat(PublicConfig.KReqFavoAuthInfo, this.Auth);
                sb.AppendFormat(PublicConfig.KReqFavoQQ, this.QQ);
                // The count of 1 matches the single KReqFavoDir entry written next, which carries
                // DirId and a second argument of 0.
                sb.AppendFormat(PublicConfig.KReqFavoDirCount, 1);
                sb.AppendFormat(PublicConfig.KReqFavoDir, this.DirId, 0);
                sb.AppendFormat(PublicConfig.KReqFavoEnd);
            }
            else if (cmd == RequestCmdId.ERequestCmdFavoDir)
            {
                sb.Append(string.Format(PublicConfig.KReqFavoStart, this.Uid, this.SessionId, PublicConfig.KVersion, this.Seq));

                reqType = FavoReqType.EFavoReqPullDir;
                sb.AppendFormat(PublicConfig.KReqFavoType, (Int32)reqType);
                sb.AppendFormat(PublicConfig.KReqFavoAuthInfo, this.Auth);
                sb.AppendFormat(PublicConfig.KReqFavoQQ, this.QQ);
                sb.AppendFormat(PublicConfig.KReqFavoDirCount, 0);
                sb.AppendFormat(PublicConfig.KReqFavoEnd);
            }

            result = sb.ToString();

            return result;
        }
    }
}
