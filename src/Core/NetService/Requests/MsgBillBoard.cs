/*
 * Holds the values GeneralRequest formats into a list query, and its CmdId selects the template
 * used.
 */
namespace Tencent.Win8.QQMusicHD.Core.NetService.Requests
{
    public class MsgBillBoard
    {
        public int GT { get; set; }
        public int GL { get; set; }
        public int Sin { get; set; }
        public int Ein { get; set; }
        public RequestCmdId CmdId { get; set; }
    }
}
