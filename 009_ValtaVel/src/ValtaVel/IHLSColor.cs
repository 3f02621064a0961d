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
                return _hue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _hue = value;
            }
        }

        public double Saturation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _saturation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _saturation = value;
            }
        }

        public double Luminosity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _luminosity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _luminosity = value;
            }
        }

        /// <summary>
        /// A colour component of 0 to 255 as 0 to 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double NormalizeComponent(double tempVal)
        {
            return Math.Max(0, Math.Min(1, tempVal / 255.0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Format("H: {0:0.000} S: {1:0.000} L: {2:0.000}", _hue, _saturation, _luminosity);
        }

        /// <summary>
        /// The implicit conversion lets a Color be passed wherever an IHLSColor is expected, so
        /// each call builds a new instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static implicit operator IHLSColor(Color color)
        {
            return new IHLSColor(color);
        }

        /// <summary>
        /// Takes floats, unlike the int constructors, so the expected range of red, green and blue
        /// must match whatever NormalizeComponent assumes (0 to 255). In the improved HLS space the
        /// luminosity is the weighted sum of the components, the saturation their spread (max - min)
        /// and the hue (radians) the angle of the chroma.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFromRGB(float red, float green, float blue)
        {
            double r = NormalizeComponent(red), g = NormalizeComponent(green), b = NormalizeComponent(blue);
            _luminosity = 0.2126 * r + 0.7152 * g + 0.0722 * b;
            _saturation = Math.Max(r, Math.Max(g, b)) - Math.Min(r, Math.Min(g, b));
            double c1 = r - (g + b) / 2, c2 = Math.Sqrt(3) / 2 * (b - g);
            double chroma = Math.Sqrt(c1 * c1 + c2 * c2);
            _hue = chroma == 0 ? 0 : c2 <= 0 ? Math.Acos(c1 / chroma) : 2 * Math.PI - Math.Acos(c1 / chroma);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(Color color)
        {
            SetFromRGB(color.R, color.G, color.B);
        }

        /// <summary>
        /// A single gray value stands for equal red, green and blue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(int gray)
        {
            SetFromRGB(gray, gray, gray);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(int red, int green, int blue)
        {
            SetFromRGB(red, green, blue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor(double hue, double saturation, double luminosity)
        {
            _hue = hue;
            _saturation = saturation;
            _luminosity = luminosity;
        }

        /// <summary>
        /// Classifies how test differs from this colour (the background); sensitivityFactor defaults
        /// to 1 and widens the tolerances as it grows. A darker test of the same chroma is a shadow,
        /// one much darker only a potential shadow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IHLSColor.DifferenceType GetDifferenceType(IHLSColor test, float sensitivityFactor = 1f)
        {
            double tolerance = 0.05 * sensitivityFactor;
            double chromaDifference = Math.Sqrt(
                Math.Pow(test._saturation * Math.Cos(test._hue) - _saturation * Math.Cos(_hue), 2) +
                Math.Pow(test._saturation * Math.Sin(test._hue) - _saturation * Math.Sin(_hue), 2));
            double luminosityDifference = test._luminosity - _luminosity;
            if (chromaDifference <= tolerance && Math.Abs(luminosityDifference) <= tolerance)
                return DifferenceType.Unchanged;
            if (chromaDifference <= 2 * tolerance && luminosityDifference < 0)
                return test._luminosity >= _luminosity / 2 ? DifferenceType.Shadow : DifferenceType.PotentialShadow;
            return DifferenceType.Foreground;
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
