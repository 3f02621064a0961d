using System;
using System.Drawing;
using System.Linq;
using SkiaSharp;
using GarteLio.Calibration.Models.DTO;

namespace GarteLio.Calibration.Models
{
    /// <summary>
    /// Represents the known color references for print calibration.
    /// White should be the whitest possible RGB the media type can produce (e.g., R255,G255,B255 on copier paper)
    /// Black should be the densest black ink/toner can produce (single colorant at 100% usually results in a far less than ideal black) 
    /// Gray is a neutral gray that can be used to calibrate the printer's color response across its range
    /// </summary>
    public partial class KnownCalibrationColors
    {
        public enum Brand
        {
            Neutral,//Default
            HeliosRaw //Read-back Values from a Helios Printer with Helios Definitions
        }

        public enum ExtrapolationMethod
        {
            Linear,
            PowerFunction,
            Quadratic,
            OptimizedBlack // Special method for black optimization
        }

        // Store the colors as SKColorF (float precision) for calculations
        public SKColorF AbsoluteBlack { get; set; }
        public SKColorF KnownBlack { get; set; }

        public SKColorF KnownGray { get; set; }

        public SKColorF KnownWhite { get; set; }

        public SKColorF AbsoluteWhite { get; set; }

        private Brand _brand;
        private ExtrapolationMethod _method;

        /// <summary>
        /// Reset runs here, so a brand's defaults are only applied when this constructor is used;
        /// object initializers in FromDto then overwrite them.
        /// </summary>
        public KnownCalibrationColors(Brand brand = Brand.Neutral)
        {
            _brand = brand;
            Reset();
        }


        public void Reset()
        {
            switch (_brand)
            {
                case Brand.HeliosRaw:
                    AbsoluteBlack = new SKColorF(2f / 255f, 2f / 255f, 2f / 255f);
                    KnownBlack = new SKColorF(12f / 255f, 8f / 255f, 8f / 255f, 1f);//12,8,8
                    KnownGray = new SKColorF(138f / 255f, 123f / 255f, 124f / 255f, 1f);
                    KnownWhite = new SKColorF(247f / 255f, 237f / 255f, 233f / 255f);
                    AbsoluteWhite = new SKColorF(248f / 255f, 239f / 255f, 235f / 255f);
                    Method = ExtrapolationMethod.PowerFunction;
                    break;
                default:
                    AbsoluteBlack = new SKColorF(0, 0, 0, 1);
                    KnownBlack = new SKColorF(0.10f, 0.0f, 0.0f, 1f);
                    KnownGray = new SKColorF(0.5f, 0.5f, 0.5f, 1f);
                    KnownWhite = new SKColorF(1f, 1f, 1f, 1f);
                    AbsoluteWhite = new SKColorF(1, 1, 1);
                    Method = ExtrapolationMethod.Linear;
                    break;
            }
        }

        /// <summary>
        /// Color In Integer RGB representation
        /// </summary>
        public Color AbsoluteBlackRGB { get { return AbsoluteBlack.ToSystemColor(); } set { AbsoluteBlack = value.ToSKColorF(); } }
        /// <summary>
        /// Color In Integer RGB representation
        /// </summary>
        public Color KnownBlackRGB { get { return KnownBlack.ToSystemColor(); } set { KnownBlack = value.ToSKColorF(); } }

        /// <summary>
        /// Color In Integer RGB representation
        /// </summary>
        public Color KnownGrayRGB { get { return KnownGray.ToSystemColor(); } set { KnownGray = value.ToSKColorF(); } }

        /// <summary>
        /// Color In Integer RGB representation
        /// </summary>
        public Color KnownWhiteRGB { get { return KnownWhite.ToSystemColor(); } set { KnownWhite = value.ToSKColorF(); } }
        /// <summary>
        /// Color In Integer RGB representation
        /// </summary>
        public Color AbsoluteWhiteRGB { get { return AbsoluteWhite.ToSystemColor(); } set { AbsoluteWhite = value.ToSKColorF(); } }

        /// <summary>
        /// Converts this instance to a DTO for serialization
        /// </summary>
        public KnownCalibrationColorsDto ToDto()
        {
            return new KnownCalibrationColorsDto
            {
                AbsoluteBlack = this.AbsoluteBlack.ToSystemColor(),
                KnownBlack = this.KnownBlack.ToSystemColor(),
                KnownGray = this.KnownGray.ToSystemColor(),
                KnownWhite = this.KnownWhite.ToSystemColor(),
                AbsoluteWhite = this.AbsoluteWhite.ToSystemColor(),
                ExtrapolationMethod = this.Method.ToString()
            };
        }
        /// <summary>
        /// Creates a KnownCalibrationColors instance from a DTO
        /// </summary>
        public static KnownCalibrationColors FromDto(KnownCalibrationColorsDto dto)
        {
            // Enum.Parse throws when the stored name is null or matches no ExtrapolationMethod
            // member, so a stored form with an unknown method cannot be loaded.
            var method = (ExtrapolationMethod)Enum.Parse(typeof(ExtrapolationMethod), dto.ExtrapolationMethod);
            return new KnownCalibrationColors
            {
                AbsoluteBlack = dto.AbsoluteBlack.ToSKColorF(),
                KnownBlack = dto.KnownBlack.ToSKColorF(),
                KnownGray = dto.KnownGray.ToSKColorF(),
                KnownWhite = dto.KnownWhite.ToSKColorF(),
                AbsoluteWhite = dto.AbsoluteWhite.ToSKColorF(),
                Method = method
            };
        }

        public ExtrapolationMethod Method { get => _method; set => _method = value; }


        /// <summary>
        /// Calculates absolute black based on known black and white points
        /// using the currently set extrapolation method
        /// </summary>
        public SKColorF CalculateExtrapolatedAbsoluteBlack()
        {
            float[] a = WhiteNormalizedOffset;
            float[] b = new float[4];

            for (int i = 0; i < 3; i++)
            {
                // Maps each offset onto 3x-2, floored at zero: 0.9 gives 0.7, and anything at or
                // below 2/3 gives 0.
                b[i] = (float)Math.Max(a[i]*3-2,0);
            }
            // replace known black with absolute black for linear
            if (Method == ExtrapolationMethod.Linear)
            {
                b[0] = 0.003f;
                b[1] = 0.003f;
                b[2] = 0.003f;
            }
            else
            {
                b[3]= 1f;// ignore alpha
            }
            // Each channel result is clamped to 0..1 so the colour stays in range whatever the
            // extrapolation returns.
            return new SKColorF(
                (float)Math.Min(Math.Max(CalculateExtrapolatedChannel(a, b, a[0], Method),0),1), 
                (float)Math.Min(Math.Max(CalculateExtrapolatedChannel(a, b, a[1], Method),0),1), 
                (float)Math.Min(Math.Max(CalculateExtrapolatedChannel(a, b, a[2], Method),0),1));
        }
        /// <summary>
        /// Calculates the absolute white based on known black and white points
        /// using the currently set extrapolation method
        /// </summary>
        public SKColorF CalculateExtrapolatedAbsoluteWhite()
        {
            float[] a = WhiteNormalizedOffset;
            float[] b = new float[4];

            for (int i = 0; i < 3; i++)
            {
                // These values are overwritten just below, so the white targets are always 1.0 on
                // every channel.
                b[i] = (float)Math.Max(a[i] * 3 - 2, 0);
            }
            b[0] = 1.0f;
            b[1] = 1.0f;
            b[2] = 1.0f;
            b[3] = 1f;// ignore alpha
            return new SKColorF(
                (float)Math.Min(Math.Max(CalculateExtrapolatedChannel(a, b, a[0], Method), 0), 1),
                (float)Math.Min(Math.Max(CalculateExtrapolatedChannel(a, b, a[1], Method), 0), 1),
                (float)Math.Min(Math.Max(CalculateExtrapolatedChannel(a, b, a[2], Method), 0), 1));
        }


        /// <summary>
        /// Treats a[0..2] as three input positions and b[0..2] as their targets, and evaluates the
        /// chosen curve at rootValue.
        /// </summary>
        private float CalculateExtrapolatedChannel(float[] a, float[] b, float rootValue, ExtrapolationMethod method)
        {
            if (method == ExtrapolationMethod.Linear)
            {
                float expectedRoot1 = Interpolation.CalculateLinearInterpolatedOutput(rootValue, a[0], b[0], a[1], b[1]);
                float expectedRoot2 = Interpolation.CalculateLinearInterpolatedOutput(rootValue, a[0], b[0], a[2], b[2]);
                // Linear averages two straight-line fits that share point 0: one through point 1
                // and one through point 2.
                return Interpolation.Clamp01f((float)((expectedRoot1 + expectedRoot2) / 2.0));
            }
            else
            {
                // When a[0] < a[2], points are passed in order 0,1,2; otherwise points 1 and 2 are
                // swapped so the curve gets them in the other order.
                if (a[0] < a[2])//We are white and absolute white is above us
                {
                    if (method == ExtrapolationMethod.OptimizedBlack)
                    {
                        return Interpolation.CalculateOptimizedBlackInterpolatedOutput(rootValue, a[0], b[0], a[1], b[1], a[2], b[2]);
                    }
                    else if (method == ExtrapolationMethod.PowerFunction)
                    {
                        return Interpolation.CalculatePowerFunctionInterpolatedOutputFloor(rootValue, a[0], b[0], a[1], b[1], a[2], b[2]);
                    }
                    else
                    {
                        return Interpolation.CalculateQuadraticInterpolatedOutputFloor(rootValue, a[0], b[0], a[1], b[1], a[2], b[2]);
                    }
                }
                else
                {
                    if (method == ExtrapolationMethod.OptimizedBlack)
                    {
                        return Interpolation.CalculateOptimizedBlackInterpolatedOutput(rootValue, a[0], b[0], a[2], b[2], a[1], b[1]);
                    }
                    else if (method == ExtrapolationMethod.PowerFunction)
                    {
                        return Interpolation.CalculatePowerFunctionInterpolatedOutputFloor(rootValue, a[0], b[0], a[2], b[2], a[1], b[1]);
                    }

                    // Quadratic is also the fallback for any method value not matched above.
                    return Interpolation.CalculateQuadraticInterpolatedOutputFloor(rootValue, a[0], b[0], a[2], b[2], a[1], b[1]);
                }
            }

        }




        public void RecalculateAbsoluteEndpoints()
        {
        }
    }
}
