/*
 * Builds the session request, which is created with an empty session id since none exists yet. A
 * null or empty Uid is replaced by PublicConfig.KUnknownUID. The fixed model name is sent
 * Base64-encoded together with the version, account number and KLcId.
 */
using System;
using Tencent.Win8.QQMusicHD.Core.NetService.Requests;
using Tencent.Win8.QQMusicHD.Core.Protocol;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class SessionRequest : Request
    {
        public static readonly String modelName = "Windows 8";

        public SessionRequest(String uid, String qqNum)
            : base(uid, qqNum, "")
        {
        }

        public override String GetData()
        {
            String user = (this.Uid == null || this.Uid == string.Empty) ? PublicConfig.KUnknownUID : this.Uid;
            String result = string.Format(PublicConfig.KReqSession, user, PublicConfig.KVersion, this.QQNum, PublicConfig.KLcId, Base64Helper.EncodeToBase64(SessionRequest.modelName));
            return result;
        }
    }
}
