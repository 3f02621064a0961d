using System;
using ProtoBuf;

namespace ObtaNor.GarteLio.Calibration.Models
{
    /// <summary>
    /// POCO dto computed from current D and capture distance.
    /// No Telerik deps. Safe to ship in your .slab blob.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public sealed class D2CalibrationDto
    {
        [ProtoMember(1)] public double  Dmm               { get; private set; }
        [ProtoMember(2)] public double  TBarMm            { get; private set; }
        [ProtoMember(3)] public double  TBottomMm         { get; private set; }
        [ProtoMember(4)] public double  TTopMm            { get; private set; }
        [ProtoMember(5)]public double  SBottomY_MmPerPx   { get; private set; }
        [ProtoMember(6)] public double  STopY_MmPerPx      { get; private set; }
        [ProtoMember(7)] public double  SBarY_MmPerPx      { get; private set; }
        [ProtoMember(8)] public double  ArucoMm            { get; private set; }
        [ProtoMember(9)] public double  K_mm2              { get; private set; }
        [ProtoMember(10)]public double  KRefDeclaredMm     { get; private set; }        // computed once

        /// <summary>
        /// Parameterless constructor is used when deserializing; it leaves every member at zero and
        /// skips the validation below.
        /// </summary>
        public D2CalibrationDto() { } // keep for deserialization

        public D2CalibrationDto(double dmm, double tBarMm, double tBottomMm, double tTopMm,
                                double sBottomY, double sTopY, double sBarY,
                                double arucoMm, double k_mm2, double kRefDeclaredMm)
        {

            // Only the two plane thicknesses and the two plane scales are checked for NaN or
            // infinity; Dmm, TBarMm, the bar scale and KRefDeclaredMm are stored unchecked.
            if (!(IsFinite(tBottomMm) && IsFinite(tTopMm) &&
                  IsFinite(sBottomY) && IsFinite(sTopY)))
                throw new ArgumentException("tBottomMm, tTopMm must be finite.");

            // Marker size and K must be strictly positive, so zero or negative values throw here.
            if (arucoMm <= 0) throw new ArgumentOutOfRangeException(nameof(arucoMm));
            if (k_mm2 <= 0)   throw new ArgumentOutOfRangeException(nameof(k_mm2));

            // Each plane's scale moves with its thickness, so after construction TBottomMm >= TTopMm
            // always holds; the scales are ordered on their own only when the thicknesses are equal.
            if (tBottomMm < tTopMm)
            {
                // Swap t and s together (keep K)
                double tmp = tBottomMm; tBottomMm = tTopMm; tTopMm = tmp;
                double tmpS = sBottomY; sBottomY = sTopY; sTopY = tmpS;
            }
            // Equal scales also take this branch; the swap then leaves the values as they were.
            if (tBottomMm == tTopMm && sBottomY <= sTopY)
            {
                // Swap s only (keep t, K)
                double tmpS = sBottomY; sBottomY = sTopY; sTopY = tmpS;
            }

            this.Dmm = dmm;
            TBarMm = tBarMm;
            TBottomMm = tBottomMm;
            TTopMm = tTopMm;
            SBottomY_MmPerPx = sBottomY;
            STopY_MmPerPx = sTopY;
            SBarY_MmPerPx = sBarY;
            ArucoMm = arucoMm;
            K_mm2 = k_mm2;
            KRefDeclaredMm = kRefDeclaredMm;
        }

        private static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
    }
}
