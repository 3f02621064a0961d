using System;

namespace ObtaNor.GarteLio.Calibration.Models
{
    /// <summary>
    /// SCASLO inference.
    /// Uses t_eff = t_declared, and s_eff = max(sTop, sBottom).
    /// </summary>
    [Serializable]
    public sealed class D2InferenceResult
    {
        // Keep fields to avoid binding/ctor churn
        public double DeclaredThicknessMm { get; private set; }
        /// <summary>
        /// Holds the sEff value computed in InferFromAruco, the larger of the two effective plane
        /// values.
        /// </summary>
        public double DeclaredPlaneScaleMmPerPx { get; private set; }
        /// <summary>
        /// InferFromAruco stores the measured aruco separation minus the reference one, in pixels.
        /// </summary>
        public double BarDeltaPxSigned { get; private set; }
        public double BarDeltaMmSigned { get; private set; }
        public string Method { get; private set; }
        

        public D2InferenceResult(
            double tDeclaredMm,
            double sDeclaredMmPerPx,
            double barDeltaPxSigned,
            double barDeltaMmSigned,
            string method)
        {
            DeclaredThicknessMm = tDeclaredMm;
            DeclaredPlaneScaleMmPerPx = sDeclaredMmPerPx;
            BarDeltaPxSigned = barDeltaPxSigned;
            BarDeltaMmSigned = barDeltaMmSigned;
            Method = method;
        }
    }
}
