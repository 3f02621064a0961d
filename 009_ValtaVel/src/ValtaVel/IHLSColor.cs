namespace ValtaVel
{
    using global::System;
    using global::System.Drawing;
    using global::System.Runtime.CompilerServices;

    /// <summary>
    /// A colour held as hue, saturation and luminosity in doubles, convertible from
    /// System.Drawing.Color.
    /// </summary>
    public class IHLSColor
    {
        private double _hue;

        private double _saturation;

        private double _luminosity;

        public double Hue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return default;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double Saturation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return default;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double Luminosity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return default;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double NormalizeComponent(double tempVal)
        {
			return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
			return default;
        }

        /// <summary>
        /// The implicit conversion lets a Color be passed wherever an IHLSColor is expected, so
        /// each call builds a new instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator IHLSColor(Color color)
        {
			return default;
        }

        /// <summary>
        /// Takes floats, unlike the int constructors, so the expected range of red, green and blue
        /// must match whatever NormalizeComponent assumes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFromRGB(float red, float green, float blue)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(Color color)
        {
        }

        /// <summary>
        /// A single gray value stands for equal red, green and blue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(int gray)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(int red, int green, int blue)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(double hue, double saturation, double luminosity)
        {
        }

        /// <summary>
        /// Classifies how test differs from this colour; sensitivityFactor defaults to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor.DifferenceType GetDifferenceType(IHLSColor test, float sensitivityFactor = 1f)
        {
			return default(IHLSColor.DifferenceType);
        }

        /// <summary>
        /// Result of GetDifferenceType; PotentialShadow is kept separate from Shadow.
        /// </summary>
        public enum DifferenceType
        {
            Unchanged,
            Foreground,
            Shadow,
            PotentialShadow
        }
    }
}
