using System;
using ObtaNor.GarteLio.Calibration.Models;

namespace ObtaNor.GarteLio.Calibration
{
    public static class D2Calibration
    {
        /// <summary>
        /// Compute dto from:
        /// - measured scales (MmPerPx) at the bottom plane, the top plane and the bar
        /// - declared thicknesses in mm of the bottom and top planes
        /// - aruco marker size in mm
        /// - reference aruco separation in pixels
        /// </summary>
        public static D2CalibrationDto Calibrate(
            double sBottomY_MmPerPx, double tBottomMm,
            double sTopY_MmPerPx,    double tTopMm,
            double sBarY_MmPerPx,    double arucoMm,
            double refArucoSeparationPx)
        {
            // Slab–Ak: ΔsBar = (t_mm / 200 mm) * (sTop_MmPerPx  - sBottom_MmPerPx)
            // Ak–d: d = K_mm2 / s_mm_per_px
            double k_mm2 = refArucoSeparationPx * arucoMm; //pixel*mm2/pixel = mm2

            return new D2CalibrationDto(
                dmm: (sTopY_MmPerPx * arucoMm + sBottomY_MmPerPx * arucoMm) / 2.0, //mm
                tBarMm: Math.Abs(tBottomMm - tTopMm),
                tBottomMm: tBottomMm,
                tTopMm: tTopMm,
                sBottomY: sBottomY_MmPerPx,
                sTopY: sTopY_MmPerPx,
                sBarY: sBarY_MmPerPx,
                arucoMm: arucoMm,
                k_mm2: k_mm2,
                kRefDeclaredMm: ComputeKRefDeclaredMm(sTopY_MmPerPx, sBottomY_MmPerPx, tTopMm, tBottomMm)
            );
        }

        /// <summary>
        /// A measured separation of zero makes sKPx infinite, and a tTmmEff of zero makes the bar
        /// delta infinite or NaN; neither case throws.
        /// </summary>
        public static D2InferenceResult InferFromAruco(D2CalibrationDto dto, double measuredArucoSeparationPx)
        {
            //measured arucoSeparationPx(pixel)
            double sKPx = dto.K_mm2 / measuredArucoSeparationPx;
            // Effective thickness is the declared bar thickness shifted by how far K / separation
            // departs from the calibrated reference. Example: K 5000, separation 100 gives 50;
            // with KRefDeclaredMm 48 and TBarMm 20, tTmmEff = 22.
            double tTmmEff = (sKPx - dto.KRefDeclaredMm) + dto.TBarMm;

           //Effective Planes Differed
           double sTopEff    = dto.K_mm2 * (tTmmEff - dto.TTopMm);
           double sBottomEff = dto.K_mm2 * (dto.TBottomMm - tTmmEff);

           // Takes the larger of the two products; with the example above, TTopMm 0 and TBottomMm
           // 20, sTopEff = 5000*22 and sBottomEff = 5000*(-2), so sEff is sTopEff.
           double sEff =  Math.Max(sTopEff, sBottomEff);                                   //transition from s_bar(measured) to s_max(effective)

           return new D2InferenceResult(
           tDeclaredMm: tTmmEff,
           sDeclaredMmPerPx: sEff,
           barDeltaPxSigned: measuredArucoSeparationPx - dto.K_mm2 / dto.ArucoMm, //measured minus reference separation (px)
           barDeltaMmSigned: (dto.TBarMm/tTmmEff) * (dto.STopY_MmPerPx - dto.SBottomY_MmPerPx),
           method: "aruco_was_found"
           );
        }

        /// <summary>
        /// Scale at a given plane (MmPerPx).
        /// </summary>
        public static double PixelScaleAt(D2CalibrationDto dto, double tDeclared, double planeTmm, double sDeclaredMmPerPx)
        {            
            // Scales linearly with plane position relative to the bar thickness; TBarMm of zero,
            // such as equal declared thicknesses, divides by zero.
            return sDeclaredMmPerPx * ((dto.TBarMm - tDeclared + planeTmm) / dto.TBarMm);
        }

        #region Helpers
    
        private static double ComputeKRefDeclaredMm(
            double sTopY_MmPerPx, double sBottomY_MmPerPx,
            double tTopMm, double tBottomMm)
        {
            // Example: sBottom 0.30, sTop 0.20, tBottom 20, tTop 0: sBar0 = 0.10, gradCancel =
            // 2.0, result = 0.10*20 + 2.0 = 4.0.
            var sBar0      = Math.Abs(sBottomY_MmPerPx - sTopY_MmPerPx);            //Sbar rms mmpp : difference in ΔsBar MmPerPx per declared thickness mm
            var gradCancel = (sBottomY_MmPerPx - sTopY_MmPerPx) * (tBottomMm - tTopMm); //take exact s gradiant, account for cancel difference, which is tBottomMm - tTopMm
            return (sBar0 * Math.Abs(tBottomMm - tTopMm)) + gradCancel;                 // apply difference in ΔsBar MmPerPx per declared thickness mm
        }

        private static double N(double a) => Math.Max(1.0, a);
        #endregion
    }
}
