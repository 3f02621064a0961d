/*
 * Checks an image against known target positions. Each known point becomes a
 * BackgroundTargetGeometry, an ImageCorrectionEngine searches the image for them, and the results
 * split into found and missing lists by whether a detected location was set. LookForErrors runs
 * that search once and remembers it through TargetsFound; HasErrors, Errors and StatusWarning then
 * read the two lists. A found target is skewed when its center lies more than 25.4 from its
 * expected position, and more than three missing targets is also an error. Dispose releases the
 * engine and the image given to the constructor.
 */
using GarviZo;
using ValtaVel;
using GarteLio.EngineModels;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.Linq;
using System.Text;
using Imaging;

namespace GarteLio
{
    public partial class VerificationTargetUtility : IDisposable
    {
        public delegate void OnCompletedHandler();

        /// <summary>
        /// Owned from construction on, since Dispose disposes it; also the frame that GetLocation
        /// measures against.
        /// </summary>
        private EditableBitmap image;

        private MillimetersPerPixel pixelScale;

        private bool disableLighting;

        public OnCompletedHandler OnCompleted;

        private ImageCorrectionEngine correctionEngine;

        /// <summary>
        /// Known target points kept as PointF and turned back into BasicPoint when the search runs.
        /// </summary>
        private List<PointF> SourceList;

        /// <summary>
        /// Set after the first search so LookForErrors does not search again; calling
        /// FindBackgroundTargets directly always searches anew.
        /// </summary>
        private bool TargetsFound;

        private List<BackgroundTargetGeometry> foundList = new List<BackgroundTargetGeometry>();

        private List<BackgroundTargetGeometry> missingList = new List<BackgroundTargetGeometry>();

        public List<BackgroundTargetGeometry> FoundTargets => foundList;

        public List<BackgroundTargetGeometry> MissingTargets => missingList;

        /// <summary>
        /// Each known point is copied into SourceList; the list passed in is not kept.
        /// </summary>
        public VerificationTargetUtility(EditableBitmap uncalibratedImage, List<BasicPoint> knownTargets, MillimetersPerPixel pixelScale, bool disableLighting)
        {
            this.pixelScale = pixelScale;
            image = uncalibratedImage;
            this.disableLighting = disableLighting;
            SourceList = new List<PointF>();
            foreach (BasicPoint knownTarget in knownTargets)
            {
                SourceList.Add(knownTarget.ToPointF());
            }
        }

        /// <summary>
        /// A utility with no image and no known targets, so it finds no errors.
        /// </summary>
        public VerificationTargetUtility()
            : this(null, new List<BasicPoint>(), null, false)
        {
        }

        public bool LookForErrors()
        {
            if (!TargetsFound)
            {
                FindBackgroundTargets();
            }
            return HasErrors;
        }

        public void FindBackgroundTargets()
        {
            // A new engine for each search, given the scale and the result of image.Clone() rather
            // than image itself.
            correctionEngine = new ImageCorrectionEngine(disableLighting)
            {
                PixelScale = pixelScale,
                CurrentSource = image.Clone()
            };
            List<BackgroundTargetGeometry> targets = SourceList.Select(point => ToTargetGeometry(new BasicPoint(point.X, point.Y))).ToList();
            // The search fills DetectedLocation on these geometry objects; those left null are
            // counted as missing below.
            correctionEngine.SearchBackgroundTargets(targets);
            correctionEngine.RefreshSourceBitmap();
            foundList = targets.Where(target => target.DetectedLocation != null).ToList();
            missingList = targets.Where(target => target.DetectedLocation == null).ToList();
            TargetsFound = true;
        }

        private BackgroundTargetGeometry ToTargetGeometry(BasicPoint a)
        {
            return new BackgroundTargetGeometry(a);
        }

        public bool HasErrors
        {
            get
            {
                // True when any found target's center is more than 25.4 from its expected
                // position; otherwise only when more than three are missing. E.g. 3 missing and
                // none skewed gives false, while 4 missing gives true.
                if (!FoundTargets.Any((BackgroundTargetGeometry target) => target.Center.DistanceTo(target.ExpectedPosition) > 25.4))
                {
                    return MissingTargets.Count > 3;
                }
                return true;
            }
        }

        public string Errors
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                bool anySkewed = false;
                foreach (BackgroundTargetGeometry target in FoundTargets)
                {
                    if (target.Center.DistanceTo(target.ExpectedPosition) > 25.4)
                    {
                        anySkewed = true;
                        stringBuilder.AppendLine("Skewed target." + GetLocation(target) + " is skewed.");
                    }
                }
                // The missing count is reported whenever any target is skewed, even if few are
                // missing; 1 to 3 missing on their own add no line.
                if (anySkewed || MissingTargets.Count > 3)
                {
                    stringBuilder.AppendLine("There were " + MissingTargets.Count + " targets that were missing.");
                }
                return stringBuilder.ToString();
            }
        }

        private string GetLocation(BackgroundTargetGeometry target)
        {
            string result = "";
            // Compares against half the image size, so a center exactly on a midline gets no word
            // for that axis. E.g. width 1000 and X 500 give neither Left nor Right, and the result
            // can be empty.
            if (target.Center.X < image.Width / 2)
            {
                result += "Left";
            }
            if (target.Center.X > image.Width / 2)
            {
                result += "Right";
            }
            if (target.Center.Y < image.Height / 2)
            {
                result += "Top";
            }
            if (target.Center.Y > image.Height / 2)
            {
                result += "Bottom";
            }
            return result;
        }

        public string StatusWarning
        {
            get
            {
                // Builds the same text as Errors.
                StringBuilder stringBuilder = new StringBuilder();
                bool anySkewed = false;
                foreach (BackgroundTargetGeometry target in FoundTargets)
                {
                    if (target.Center.DistanceTo(target.ExpectedPosition) > 25.4)
                    {
                        anySkewed = true;
                        stringBuilder.AppendLine("Skewed target." + GetLocation(target) + " is skewed.");
                    }
                }
                if (anySkewed || MissingTargets.Count > 3)
                {
                    stringBuilder.AppendLine("There were " + MissingTargets.Count + " targets that were missing.");
                }
                return stringBuilder.ToString();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released.
            if (!disposing)
            {
                return;
            }
            if (correctionEngine != null)
            {
                correctionEngine.Dispose();
                correctionEngine = null;
            }
            if (image != null)
            {
                // The image passed to the constructor is disposed here, so callers must not use it
                // afterwards.
                image.Dispose();
                image = null;
            }
            if (foundList != null)
            {
                foundList = null;
            }
            if (missingList != null)
            {
                missingList = null;
            }
            if (SourceList != null)
            {
                SourceList = null;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
