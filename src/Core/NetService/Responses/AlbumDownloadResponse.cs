/*
 * Keeps the raw bytes of a downloaded album payload in ByteData, leaving the field untouched when
 * the payload is null.
 */
using System;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    public class AlbumDownloadResponse : Response
    {
        public Byte[] ByteData;

        public override void HandleResponse(object stream)
        {
            if (stream != null)
            {
                this.ByteData = (byte[])stream;
            }
        }
    }
}
