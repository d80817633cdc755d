// Stand-in for Klinkby.Checkum: CRC-32 and CRC-64 of a string's UTF-8 bytes, computed with
// System.IO.Hashing.
using System.Text;

namespace Klinkby.Checkum
{
    public static class Crc32
    {
        public static int ComputeChecksum(string text)
        {
            return unchecked((int)System.IO.Hashing.Crc32.HashToUInt32(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }
    }

    public static class Crc64
    {
        public static long ComputeChecksum(string text)
        {
            return unchecked((long)System.IO.Hashing.Crc64.HashToUInt64(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }
    }
}
