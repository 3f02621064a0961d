/*
 * Wraps a compiled difference effect. Each property setter stores its value in a field, so the
 * getter can return it, and passes the value through the base SetParameter to the effect parameter
 * of the same name. The image being compared against reaches the effect as the DifferenceTexture
 * parameter.
 */
using System.Runtime.CompilerServices;

using SlimDX.Direct3D9;

namespace ValtaVel
{
    public partial class DifferenceEffect : RenderLayerEffect
    {
        /// <summary>
        /// source is the effect text, compiled for device by the base class.
        /// </summary>
        public DifferenceEffect(Device device, string source) : base(device, source)
        {
        }

        private float scale;
        private float blendAmount;

        public float Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return scale;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                scale = value;
                // The base SetParameter returns without writing when it holds no effect, yet the
                // field has already changed, so the getter can report a value the effect never
                // received.
                SetParameter("Scale", value);
            }
        }

        public float BlendAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return blendAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                blendAmount = value;
                SetParameter("BlendAmount", value);
            }
        }
        // Sets the texture to use for the difference
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDifferenceTexture(Texture texture)
        {
            // A Texture value goes to the effect through SetTexture rather than SetValue, chosen
            // by the base class's type switch.
            SetParameter("DifferenceTexture", texture);
        }
    }
}
