using Newtonsoft.Json;
using GarteLio;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ServiceContracts;
using TelneVex2;

namespace TelneVex
{
    /// <summary>
    /// Represents machine movement and saw settings for nesting operations.
    /// Contains saw parameters, layout offsets, and preview transforms.
    /// </summary>
    public class MovementSettings
    {
        // Backing fields required for property getters/setters
        private List<SawParameters> _saws;
        /// <summary>
        /// Defaults to the first saw; Validate resets it to 0 whenever it falls outside the Saws
        /// list.
        /// </summary>
        private int _selectedSawIndex = 0;
        private List<TransformData> _layoutOffsets;

        private List<TransformData> _previewTransforms;
        private int _selectedOffsetIndex = 0;
        /// <summary>
        /// Holds -1 when no preview transform is selected; CreateDefault and Validate both use -1
        /// for an empty list.
        /// </summary>
        private int _selectedTransformIndex;

        public List<SawParameters> Saws
        {
            get { return _saws; }
            set { _saws = value; }
        }

        public int SelectedSawIndex
        {
            get { return _selectedSawIndex; }
            set { _selectedSawIndex = value; }
        }

        public List<TransformData> LayoutOffsets
        {
            get { return _layoutOffsets; }
            set { _layoutOffsets = value; }
        }

        public List<TransformData> PreviewTransforms
        {
            get { return _previewTransforms; }
            set { _previewTransforms = value; }
        }

        public int SelectedOffsetIndex
        {
            get { return _selectedOffsetIndex; }
            set { _selectedOffsetIndex = value; }
        }

        /// <summary>
        /// Excluded from XML serialization, so the selected preview transform is not kept by an XML
        /// round trip and Validate chooses it again after loading.
        /// </summary>
        [XmlIgnore]
        public int SelectedTransformIndex
        {
            get { return _selectedTransformIndex; }
            set { _selectedTransformIndex = value; }
        }

        /// <summary>
        /// Create a MovementSettings instance that matches the schema: Saws list, preview outputs, selected indexes.
        /// </summary>
        public static MovementSettings CreateDefault()
        {
            MovementSettings settings = new MovementSettings();

            settings.Saws = new List<SawParameters>();
            settings.Saws.Add(SawParameters.CreateNestSaw());

            settings.SelectedSawIndex = 0;

            settings.LayoutOffsets = new List<TransformData>();
            settings.LayoutOffsets.Add(new TransformData());
            settings.SelectedOffsetIndex = 0;

            settings.PreviewTransforms = new List<TransformData>();
            // With no preview transforms there is nothing to select, so the index is -1 rather
            // than 0.
            settings.SelectedTransformIndex = -1;


            return settings;
        }

        /// <summary>
        /// Validates settings and repairs missing or out-of-range values.
        /// </summary>
        public void Validate()
        {
            if (Saws == null || Saws.Count == 0)
            {
                Saws = new List<SawParameters> { SawParameters.CreateNestSaw() };
            }

            // Covers both a stored index past the end, such as 3 with only two saws, and a
            // negative one.
            if (SelectedSawIndex >= Saws.Count || SelectedSawIndex < 0)
                SelectedSawIndex = 0;

            if (PreviewTransforms == null)
                PreviewTransforms = new List<TransformData>();

            // PreviewTransforms cannot be null at this point because of the step above, so only
            // the empty case applies here.
            if (PreviewTransforms == null || PreviewTransforms.Count == 0)
            {
                SelectedTransformIndex = -1;
            }
            else if (SelectedTransformIndex < 0 || SelectedTransformIndex >= PreviewTransforms.Count)
            {
                // Falls back to the offset index, clamped into the transform range: offset index 5
                // with three transforms gives 2, and -1 gives 0.
                SelectedTransformIndex = Math.Min(Math.Max(SelectedOffsetIndex, 0), PreviewTransforms.Count - 1);
            }

            // A null list gets one default offset, matching CreateDefault, so SelectedOffset has
            // an entry to return.
            if (LayoutOffsets == null)
            {
                LayoutOffsets = new List<TransformData>();
                LayoutOffsets.Add(new TransformData());
                SelectedOffsetIndex = 0;
            }

            // Gives every offset a non-null label, including offsets that were loaded from
            // storage.
            if (LayoutOffsets != null)
            {
                foreach (TransformData to in LayoutOffsets)
                {
                    EnsureLabel(to);
                }
            }

            // Only an index past the end is reset here; a negative SelectedOffsetIndex stays as it
            // is, and SelectedOffset then returns null.
            if (SelectedOffsetIndex >= LayoutOffsets.Count)
                SelectedOffsetIndex = 0;
        }

        /// <summary>
        /// Ensures TransformData.TransformName is initialized to non-null value.
        /// </summary>
        private void EnsureLabel(TransformData transform)
        {
            if (transform != null)
            {
                if (transform.TransformName == null)
                    transform.TransformName = String.Empty;
            }
        }

        /// <summary>
        /// Computed from the list and index, so it is not written to JSON.
        /// </summary>
        [JsonIgnore]
        public TransformData SelectedOffset
        {
            get
            {
                // Returns null instead of throwing when the list is missing or the index is out of
                // range.
                if (LayoutOffsets != null && SelectedOffsetIndex >= 0 && SelectedOffsetIndex < LayoutOffsets.Count)
                {
                    return LayoutOffsets[SelectedOffsetIndex];
                }
                return null;
            }
        }

        [JsonIgnore]
        public TransformData SelectedTransform
        {
            get
            {
                // Returns null when the index is -1 or otherwise outside PreviewTransforms.
                if (PreviewTransforms != null && SelectedTransformIndex >= 0 && SelectedTransformIndex < PreviewTransforms.Count)
                {
                    return PreviewTransforms[SelectedTransformIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Writes the settings, as they are kept, to the trace under the given context.
        /// </summary>
        public void DumpState(string context)
        {
            System.Diagnostics.Trace.WriteLine(context + ": " + JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// The preview transforms, under the movement panel's name.
        /// </summary>
        [JsonIgnore]
        public List<TransformData> PreviewOffsets
        {
            get { return PreviewTransforms; }
            set { PreviewTransforms = value; }
        }

        /// <summary>
        /// What the layout shows: part arrows, saw check, seams, the appearance, the nest lock and
        /// the saw.
        /// </summary>
        public AppearDefinition AppearDefinition { get; set; } = new AppearDefinition();

        /// <summary>
        /// Arrow-key nudge distance in millimetres, rotation nudge in degrees.
        /// </summary>
        public double NudgeXY { get; set; } = 1.0;

        public double NudgeAngle { get; set; } = 1.0;

        /// <summary>
        /// Saw collision margins, in millimetres, to the slab edge and between parts.
        /// </summary>
        public double SlabMargin { get; set; }

        public double PartMargin { get; set; }

        /// <summary>
        /// Margin the nest keeps around its contours.
        /// </summary>
        public GarviZo.Measurement ContourMargin { get; set; } = new GarviZo.Measurement(0, GarviZo.UnitSelection.Millimeter);

        public bool HideHighlights { get; set; }

        public bool HideEdges { get; set; }

        public bool PreviewLockVisible { get; set; }

        public bool NestLockVisible { get; set; }

        public bool ForcePartsLockedPreview { get; set; }

        public bool ForcePartsLockedNest { get; set; }

        public bool ForceLightingDisabled { get; set; }

        /// <summary>
        /// Preview texture resolution divisor: Constants.FullRes or Constants.PartialRes.
        /// </summary>
        public int PreviewTextureResolution { get; set; } = TelneVex2.Constants.FullRes;

        /// <summary>
        /// Gnomon rotation of the preview seen from the top.
        /// </summary>
        public bool PreviewTopMode { get; set; }

        /// <summary>
        /// Preview background colour; null for the default.
        /// </summary>
        public System.Drawing.Color? PreviewBackgroundColor { get; set; }

        public int SplitterLocation { get; set; } = 300;

        public bool InColorMatching { get; set; }

        public bool ColorMatchingEnabled { get; set; }

        public bool InCalibrationQuality { get; set; }

        /// <summary>
        /// Calibration overlay opacity, 0 to 1.
        /// </summary>
        public double CalibrationQualityOpacity { get; set; } = 1.0;

        /// <summary>
        /// Colour sample diameter and its slider range, in millimetres.
        /// </summary>
        public double ColorSampleDiameter { get; set; } = GarviZo.Unit.Units.inchtomm * 2.7;

        public double ColorSampleMinDiameter { get; set; } = GarviZo.Unit.Units.inchtomm;

        public double ColorSampleMaxDiameter { get; set; } = GarviZo.Unit.Units.inchtomm * 4.0;
    }

    /// <summary>
    /// What a layout shows in the movement panel's preview.
    /// </summary>
    public class AppearDefinition
    {
        public bool ShowPartArrows { get; set; }

        public bool ShowSawCheck { get; set; }

        public bool ShowSeams { get; set; }

        /// <summary>
        /// Outline layout, main material and layout mode in one value (MaterialHelpers).
        /// </summary>
        public byte Appearance { get; set; }

        public bool NestPartsLocked { get; set; }

        public int SawIndex { get; set; }
    }
}
