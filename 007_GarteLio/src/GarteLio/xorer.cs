using System;
using System.Text;

namespace GarteLio
{
    /// <summary>
    /// Combines hash codes by XOR.
    /// </summary>
    public static class xorer
    {
        public static int Xor(int[] values)
        {
            int result = 0;
            foreach (int v in values)
                result ^= v;
            return result;
        }
    }

    /// <summary>
    /// CRC-32 of a value's bytes, the same on every run (unlike string.GetHashCode on newer runtimes).
    /// </summary>
    public static class CRCHashExtensions
    {
        public static int CRCHash(this string value) { return Crc32(Encoding.UTF8.GetBytes(value ?? string.Empty)); }

        public static int CRCHash(this double value) { return Crc32(BitConverter.GetBytes(value)); }

        private static int Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
    }
}
