/*
 * Formats the query text for list-style requests from a MsgBillBoard: billboard, recommend, new
 * songs and the genre and region lists. The constructor that takes a message copies the message's
 * CmdId into the request, so the caller's message decides which PublicConfig template GetData
 * fills. Every template receives Uid, SessionId, the client version and QQNum first. The billboard
 * template then gets the message's GT and GL before Sin and Ein, while all the others get only Sin
 * and Ein.
 */
using System;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class GeneralRequest : Request
    {
        /// <summary>
        /// Every case in GetData's switch reads this message, so it must be set before GetData
        /// runs. The three-argument constructor leaves it null.
        /// </summary>
        public MsgBillBoard Msg { get; set; }

        public GeneralRequest(String uid, String qqNum, String sessionId):
            base(uid, qqNum, sessionId)
        {
        }

        public GeneralRequest(MsgBillBoard msg, String uid, String qqNum, String sessionId):
            base(uid, qqNum, sessionId)
        {
            this.Msg = msg;
            // Copying CmdId here ties the request's command to the message, so the switch in
            // GetData follows whatever the caller put in MsgBillBoard.
            this.CmdId = msg.CmdId;
        }

        public override String GetData()
        {
            String result = String.Empty;
            RequestCmdId cmdId = this.CmdId;

            // A command with no case below falls through the switch and leaves result as the empty
            // string.
            switch (cmdId)
            {
                // string.Format fills by position, so this template sees Uid as {0}, SessionId
                // {1}, version {2}, QQNum {3}, GT {4}, GL {5}, Sin {6} and Ein {7}.
                case RequestCmdId.ERequestCmdIdBoard:
                    result = string.Format(PublicConfig.KReqMusicBoard,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.GT, this.Msg.GL, this.Msg.Sin, this.Msg.Ein);
                    break;
                // This case and every list case below pass the same six arguments, so Sin is {4}
                // and Ein is {5} in each template. A template that names {6} or higher would make
                // string.Format throw FormatException.
                case RequestCmdId.EReqRecommend:
                    result = string.Format(PublicConfig.KReqRecommend,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdNewSongs:
                    result = string.Format(PublicConfig.KReqMusicListNewSongs,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdSongs:
                    result = string.Format(PublicConfig.KReqMusicListSongs,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdJap:
                    result = string.Format(PublicConfig.KReqMusicListJap,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdEA:
                    result = string.Format(PublicConfig.KReqMusicListEA,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdDance:
                    result = string.Format(PublicConfig.KReqMusicListDance,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdMovie:
                    result = string.Format(PublicConfig.KReqMusicListMovie,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdGuangDong:
                    result = string.Format(PublicConfig.KReqMusicListGuangDong,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdLight:
                    result = string.Format(PublicConfig.KReqMusicListLight,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdRock:
                    result = string.Format(PublicConfig.KReqMusicListRock,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdChildren:
                    result = string.Format(PublicConfig.KReqMusicListChildren,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdWorld:
                    result = string.Format(PublicConfig.KReqMusicListWorld,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
                case RequestCmdId.ERequestCmdIdGames:
                    result = string.Format(PublicConfig.KReqMusicListGames,
                        this.Uid, this.SessionId, PublicConfig.KVersion, this.QQNum, this.Msg.Sin, this.Msg.Ein);
                    break;
            }

            return result;
        }
    }
}
