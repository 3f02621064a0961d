using SlimDX;
using SlimDX.Direct3D9;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
    public partial class ThickenEffect : RenderLayerEffect
    {
        /// <summary>
        /// source is the effect text, compiled for device by the base class.
        /// </summary>
        public ThickenEffect(Device device, string source) : base(device, source)
        {
        }

        // Sets the size of the texture being used, important for sampling purposes by shader
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTextureSize(int width, int height)
        {
            // The shader samples the neighbouring texels: 1/width across, 1/height down.
            SetParameter("TexelSize", new Vector2(1f / width, 1f / height));
        }
    }
}
