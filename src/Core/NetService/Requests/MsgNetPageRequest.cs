/*
 * Property bag holding the tab command and the GT, GL, Sin and Ein values, matching the fields
 * NetPageRequest formats.
 */
using System;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class MsgNetPageRequest
    {
        public CSTabCmd Cmd { get; set; }
        public String GT { get; set; }
        public String GL { get; set; }
        public Int32 Sin { get; set; }
        public Int32 Ein { get; set; }
    }
}
