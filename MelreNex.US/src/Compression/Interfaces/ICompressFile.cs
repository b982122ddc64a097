/*
 * A single operation that turns a byte array into compressed bytes.
 */
namespace MelreNex.US.Compression.Interfaces
{
    public interface ICompressFile
    {
        byte[] Compress(byte[] data);
    }
}
