/*
 * Declares an extension method on LightingCorrector2 that receives the detected black, gray and
 * white bar runs for the top and bottom planes, the three reference colors, a logger and a camera
 * index.
 */
using PelleVio;
using GarteLio.Calibration.Models;
using SkiaSharp;


// ============================================================================
// EXTENSION: LightingCorrection2 Analysis Integration
// ============================================================================

namespace GarteLio.Calibration.Analysis
{
    /// <summary>
    /// Static so the method can be called with instance syntax on any LightingCorrector2 value.
    /// </summary>
    public static class LightingCorrectorAnalysisExtensions
    {
        /// <summary>
        /// Analyzes lighting quality using LightingCorrection2's detected 
        /// ColorBarRun2 objects. Useful for post-correction verification.
        /// </summary>
        public static void AnalyzeAndLogLightingQuality(
            this LightingCorrector2 corrector,
            ColorBarRun2[] topBlackBars,
            ColorBarRun2[] topGrayBars,
            ColorBarRun2[] topWhiteBars,
            ColorBarRun2[] bottomBlackBars,
            ColorBarRun2[] bottomGrayBars,
            ColorBarRun2[] bottomWhiteBars,
            SKColorF referenceBlack,
            SKColorF referenceGray,
            SKColorF referenceWhite,
            SimpleLogger log,
            int cameraIndex)
        {
        }
    }
}
