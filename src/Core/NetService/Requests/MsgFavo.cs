/*
 * Property bag holding the same login and directory fields as FavoRequest, plus the command to
 * run; it has no behaviour of its own.
 */
using System;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class MsgFavo
    {
        public String QQ { get; set; }
        public String Password { get; set; }
        public String SKey { get; set; }
        public String SCode { get; set; }
        public String DirId { get; set; }
        public Int32 MusicType { get; set; }
        public RequestCmdId CmdId { get; set; }
    }
}
