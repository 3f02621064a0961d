// Stands in for SharpDX.Direct3D11.Effects (the Direct3D 11 effects library), not served here: the Effect type the
// D3D11 layer effect holds. There is no Direct3D 11 here: compiling an effect throws.
using System;

namespace SharpDX.Direct3D11
{
    public class Effect : IDisposable
    {
        public Effect(Device device, byte[] effectByteCode)
        {
            throw new NotSupportedException("The Direct3D 11 effects library is not available here.");
        }

        public void Dispose() { }
    }
}
