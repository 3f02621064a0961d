using System.Drawing;

using SlimDX;
using SlimDX.Direct3D9;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
    public partial class GlowEffect : RenderLayerEffect
    {
        /// <summary>
        /// source is the effect text, compiled for device by the base class.
        /// </summary>
        public GlowEffect(Device device, string source) : base(device, source)
        {
        }

        /// <summary>
        /// The glow tint that is handed to the effect.
        /// </summary>
        private Color glowColor;

        #region Properties
        public Color GlowColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return glowColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                glowColor = value;
                UpdateGlowColor();
            }
        }
        // set the size of the texture for directional offset purposes
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTextureSize(int width, int height)
        {
            // The shader steps one texel at a time: 1/width across, 1/height down.
            SetParameter("TexelSize", new Vector2(1f / width, 1f / height));
        }

        #endregion

        #region Implementation


        // Apply parameters, and commit them
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyParameters()
        {
            UpdateGlowColor();
            base.ApplyParameters();
        }

        // Internal set parameter function, accessed by the parameter update methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetParameter(string parameter, object value)
        {
            // A colour passed by name keeps the glow colour; the effect takes it as Color4.
            if (value is Color color)
            {
                glowColor = color;
                value = new Color4(color);
            }
            base.SetParameter(parameter, value);
        }

        /// <summary>
        /// Converts glowColor into the effect's color parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateGlowColor()
        {
            base.SetParameter("GlowColor", new Color4(glowColor));
        }
        #endregion
    }
}
