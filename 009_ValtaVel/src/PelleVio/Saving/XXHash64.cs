using System.IO;

namespace PelleVio.Saving
{
    /// <summary>
    /// The 64-bit xxHash (seed 0) of saved data, as the slab authenticity checks take it.
    /// </summary>
    public static class XXHash64
    {
        public static ulong Hash(byte[] data)
        {
            return System.IO.Hashing.XxHash64.HashToUInt64(data);
        }

        /// <summary>
        /// Hashes the stream from its current position to its end.
        /// </summary>
        public static ulong Hash(Stream stream)
        {
            var hash = new System.IO.Hashing.XxHash64();
            hash.Append(stream);
            return hash.GetCurrentHashAsUInt64();
        }
    }
}
