using System;
using System.IO;
using System.IO.Compression;

namespace Common
{
    /// <summary>
    /// Packet bodies from the game server are one leading byte followed by a zlib stream (header,
    /// deflate data, Adler-32). The client sends its own requests uncompressed.
    /// </summary>
    public static class ZlibCompress
    {
        /// <summary>
        /// Skips the leading byte and inflates the zlib stream after it.
        /// </summary>
        public static byte[] DecompressBytesSubOne(byte[] data)
        {
            using (var zlib = new ZLibStream(new MemoryStream(data, 1, data.Length - 1), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                zlib.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// The server side of DecompressBytesSubOne: a leading byte of 1, then data as a zlib stream.
        /// </summary>
        public static byte[] CompressBytesAddOne(byte[] data)
        {
            var output = new MemoryStream();
            output.WriteByte(1);
            using (var zlib = new ZLibStream(output, CompressionLevel.Optimal, true))
            {
                zlib.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }
    }
}
