namespace TelneVex
{
    /// <summary>
    /// How a joint's parts are laid out (the low three bits of an appearance).
    /// </summary>
    public enum MaterialOutlineLayout : byte
    {
        None = 0,
        Backsplash = 1,
        Waterfall = 2,
        Buildup = 3,
        Cap = 4,
        Flip = 5,
        Reset = 6,
    }

    /// <summary>
    /// Which face the parts show (bit 3 of an appearance).
    /// </summary>
    public enum MaterialLayoutMode : byte
    {
        FaceUp = 0x00,
        FaceOut = 0x08,
    }

    /// <summary>
    /// An appearance is one byte: outline layout (bits 0-2), layout mode (bit 3) and main material
    /// (bits 4-7).
    /// </summary>
    public static class MaterialHelpers
    {
        private const byte OutlineBits = 0x07;
        private const byte ModeBits = 0x08;
        private const byte MainBits = 0xF0;

        public static byte MakeMaterial(MaterialOutlineLayout layout, byte mainMaterial, MaterialLayoutMode mode)
        {
            return (byte)(((byte)layout & OutlineBits) | (mainMaterial & MainBits) | ((byte)mode & ModeBits));
        }

        public static byte GetMainMaterial(byte appearance)
        {
            return (byte)(appearance & MainBits);
        }

        public static MaterialLayoutMode GetModeMaterial(byte appearance)
        {
            return (MaterialLayoutMode)(appearance & ModeBits);
        }
    }
}
