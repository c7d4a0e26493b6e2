using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// GZip compression, and the packing of request and response objects: XML (XmlService) compressed.
    /// </summary>
    public static class CompressionService
    {
        public static byte[] Compress(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Reverses Compress. Bytes after the end of the compressed data (a stream's unused buffer) are ignored.
        /// </summary>
        public static byte[] DeCompress(byte[] data)
        {
            using (var input = new MemoryStream(data))
            using (var gzip = new GZipStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// Compresses text in the given encoding (UTF-8 when null).
        /// </summary>
        public static byte[] CompressString(string sText, Encoding encoding)
        {
            return Compress((encoding ?? Encoding.UTF8).GetBytes(sText));
        }

        public static byte[] PackObject(object obj)
        {
            return Compress(XmlService.ObjectToXmlByteArray(obj));
        }

        public static T UnpackObject<T>(byte[] data)
        {
            return XmlService.ObjectFromXmlByteArray<T>(DeCompress(data));
        }
    }
}
