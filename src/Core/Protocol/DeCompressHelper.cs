/*
 * Inflates gzip-compressed byte arrays, either into text or into raw bytes. Both methods read the
 * decompression stream in 4096-byte chunks into a memory buffer until Read returns 0.
 */
using System;
using System.Linq;

using System.IO;
using System.IO.Compression;

namespace Tencent.Win8.QQMusicHD.Core.Protocol
{
    public class DeCompressHelper
    {
        public static String DeCompressByteToString(Byte[] data)
        {
            // The true argument keeps the wrapped MemoryStream open when the GZipStream is
            // disposed.
            using (var ds = new GZipStream(new MemoryStream(data), CompressionMode.Decompress, true))
            {
                var outBuf = new byte[4096];
                using (var outStream = new MemoryStream())
                {
                    int rCount = 0;
                    do
                    {
                        // Read may return fewer bytes than asked. For example, 10000 decompressed
                        // bytes could arrive as 4096, 4096 and 1808, then 0, which ends the loop.
                        rCount = ds.Read(outBuf, 0, 4096);
                        if (rCount > 0)
                        {
                            outStream.Write(outBuf, 0, rCount);
                        }
                    } while (rCount > 0);

                    // Writing left the position at the end, so it must be rewound or ReadToEnd
                    // returns an empty string. StreamReader uses UTF-8 unless a byte order mark
                    // says otherwise.
                    outStream.Position = 0;
                    var reader = new StreamReader(outStream);
                    return reader.ReadToEnd();
                }
            }
        }

        public static Byte[] DeCompressByteToByteArray(Byte[] data)
        {
            using (var ds = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                var outBuf = new byte[4096];
                using (var outStream = new MemoryStream())
                {
                    int rCount = 0;
                    do
                    {
                        rCount = ds.Read(outBuf, 0, 4096);
                        if (rCount > 0)
                        {
                            outStream.Write(outBuf, 0, rCount);
                        }
                    } while (rCount > 0);
                    // ToArray copies the whole buffer whatever the position is, so no rewind is
                    // needed here.
                    return outStream.ToArray();
                }
            }
        }
    }
}
