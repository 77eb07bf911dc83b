/*
 * Converts between strings and base64 text through UTF-8. EncodeToBase64 encodes a string's UTF-8
 * bytes, DecodeFromBase64 reverses this to a string, and DecodeFromBase64ToArray returns the raw
 * decoded bytes. Both decoders throw FormatException on invalid base64.
 */
using System;
using System.Text;
using Windows.Storage.Streams;

namespace Tencent.Win8.QQMusicHD.Core.Protocol
{
    public class Base64Helper
    { 
        public static String EncodeToBase64(String toEncode)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] toEncodeAsBytes = encoding.GetBytes(toEncode);

            String returnValue = System.Convert.ToBase64String(toEncodeAsBytes);

            return returnValue;
        }

        public static Byte[] DecodeFromBase64ToArray(String encodedData)
        {
            Byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);

            return encodedDataAsBytes;
        }
        public static String DecodeFromBase64(String encodedData)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);

            // A parameterless UTF8Encoding substitutes U+FFFD for invalid byte sequences instead
            // of throwing.
            String returnValue = encoding.GetString(encodedDataAsBytes, 0, encodedDataAsBytes.Length);

            return returnValue;
        }
    }
}
