// Stand-in for the program's missing core framework.

namespace Brivelin.CyUtil
{
    /// <summary>The CRC-32 checksum (IEEE 802.3 polynomial, reflected).</summary>
    public static class Crc32
    {
        private static readonly uint[] table = CreateTable();

        private static uint[] CreateTable()
        {
            var result = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint crc = i;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                result[i] = crc;
            }
            return result;
        }

        /// <summary>The checksum of the first <paramref name="length"/> bytes of <paramref name="data"/>.</summary>
        public static uint Encode(byte[] data, uint length)
        {
            uint crc = 0xFFFFFFFFu;
            for (uint i = 0; i < length; i++)
                crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }
    }
}
