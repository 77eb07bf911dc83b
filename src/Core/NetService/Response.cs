/*
 * Base class for server replies: subclasses implement HandleResponse to turn a received payload
 * into typed results. They may set Result to one of the R_ codes declared here. DeCompress drops
 * the first five bytes of Data, passes the rest to DeCompressHelper and returns an empty string
 * when Data is null. Req links a reply to the request that produced it, which subclasses read when
 * one reply format serves several commands.
 */
using System;
using System.IO;
using Tencent.Win8.QQMusicHD.Core.Protocol;

namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    public abstract class Response
    {
        public const Int32 R_SUCC = 0;
        public const Int32 R_NO_SESSION = -1;
        public const Int32 R_NO_DATA = 10000;
        public Byte[] Data { get; set; }
        public Stream Source { get; set; }
        public Int32 Result { get; set; }
        public ResponseType RType { get; set; }
        public Request Req { get; set; }     // 上次请求

        public string DeCompress()
        {
            string result = string.Empty;
            if (this.Data != null)
            {
                if (this.Data[0] == 64)
                {
                    byte[] lenArr = new byte[4] { this.Data[4], this.Data[3], this.Data[2], this.Data[1] };
                    uint j = BitConverter.ToUInt32(lenArr, 0);
                }
                // The payload starts at offset 5: for a 105-byte Data array, bytes 5 to 104 (100
                // bytes) are copied and decompressed.
                byte[] dataArr = new byte[this.Data.Length - 5];
                Array.Copy(this.Data, 5, dataArr, 0, this.Data.Length - 5);
                result = DeCompressHelper.DeCompressByteToString(dataArr);
            }
            return result;
        }

        public abstract void HandleResponse(object stream);

    }
}
