namespace PelleVio
{
    /// <summary>
    /// The older 64-bit checksum of saved data: CRC-64 (ECMA-182).
    /// </summary>
    public static class Checksums
    {
        public static ulong Hash64(byte[] data)
        {
            return System.IO.Hashing.Crc64.HashToUInt64(data);
        }
    }
}
