/*
 * Compresses a byte array to GZip format in memory and returns the compressed bytes as a new
 * array.
 */
using System.IO;
using System.IO.Compression;
using MelreNex.US.Compression.Interfaces;

namespace MelreNex.US.Compression
{
    public class CompressFile : ICompressFile
    {
        public byte[] Compress(byte[] data)
        {
            using (var cp = new MemoryStream())
            {
                using (var gs = new GZipStream(cp, CompressionMode.Compress))
                {
                    gs.Write(data, 0, data.Length);
                }
                return cp.ToArray();
            }
        }
    }
}
