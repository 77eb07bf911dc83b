/*
 * Tests two helpers without the service: unpacking a gzipped reply with DeCompress, and building
 * play and download links with FormatUrl.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Tencent.Win8.QQMusicHD.Core.NetService;
using Tencent.Win8.QQMusicHD.Core.NetService.Responses;
using Xunit;

namespace Tencent.Win8.QQMusicHD.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void DeCompressUnpacksTheServicesAnswer()
        {
            string xml = "<root><body><item><gl>1001</gl></item></body></root>";
            var gzipped = new MemoryStream();
            // leaveOpen keeps gzipped usable after disposal. Disposing writes the gzip trailer
            // before Length is read.
            using (var gzip = new GZipStream(gzipped, CompressionMode.Compress, true))
            {
                gzip.Write(Encoding.UTF8.GetBytes(xml));
            }
            var packed = new MemoryStream();
            // A five-byte header goes ahead of the gzip data. The length fits in its last byte
            // only while the compressed XML is under 256 bytes.
            packed.Write(new byte[] { 64, 0, 0, 0, (byte)gzipped.Length });
            packed.Write(gzipped.ToArray());

            var response = new AlbumResponse { Data = packed.ToArray() };

            Assert.Equal(xml, response.DeCompress());
        }

        [Fact]
        public void FormatUrlGivesPlayAndDownloadUrls()
        {
            string url = "http://music.example/wifi/1001.mp3";

            // Play adds f=1 and download adds f=2, each after the given uid.
            Assert.Equal(url + "?uid=u1&dir=N_L&f=1", GeneralListItem.FormatUrl(url, "u1", GeneralListItem.UserAction.EPlay));
            Assert.Equal(url + "?uid=u1&dir=N_L&f=2", GeneralListItem.FormatUrl(url, "u1", GeneralListItem.UserAction.EDownload));
            // A URL of only whitespace gives an empty string.
            Assert.Equal("", GeneralListItem.FormatUrl(" ", "u1", GeneralListItem.UserAction.EPlay));
        }
    }
}
