/*
 * Binds a movement panel to its owning form and to the nest and joint behind it, holding
 * per-layout settings that are persisted on change. The constructor loads MovementSettings for the
 * joint's appearance layout, pushes the stored flags into the form and into its own properties,
 * builds the saw list and subscribes to the nest's PropertyChanged. Most setters compare with the
 * stored setting, write it to movementSettings, save through the manager, push the change to the
 * form or nest, and then raise PropertyChanged. Most commands are built on first get and cached in
 * their backing fields. Dispose detaches the nest handlers, and it has to be called for the panel
 * to stop reacting to nest changes.
 */
using GarviZo;
using GarviZo.Unit;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using ObveRex;
using static ObveRex.Gnomon;
using GarteLio;
using static TelneVex2.Constants;
using Orientation = System.Windows.Controls.Orientation;
using Texture2D = SharpDX.Direct3D11.Texture2D;

namespace TelneVex
{
    /// <summary>
    /// Model for the movement panel, part layout and options
    /// </summary>
    public partial class MovementPanelViewModel
        : BindableBase, IDisposable
    {
        /// <summary>
        /// The owning form. The panel casts its cutLayout.DataContext to reach the joint view
        /// model, and pushes arrow, saw-check, lock, resolution and appearance changes into it.
        /// </summary>
        private TelneVexForm parent;
        /// <summary>
        /// Created in the constructor from the form's settings file; each persisting setter and
        /// command calls Save on it after changing movementSettings.
        /// </summary>
        private MovementSettingsManager movementSettingsManager;
        /// <summary>
        /// The settings returned by Load for the joint's appearance layout, and the backing store
        /// for most properties here, so a getter shows the last value written even before Save
        /// runs.
        /// </summary>
        private MovementSettings movementSettings;
        /// <summary>
        /// Taken once from the joint view model at construction; PreviewTransforms asks its Key for
        /// offsets whenever the joint has a preview.
        /// </summary>
        private TelneVex2.SavedTransformsModel transformsModel;
        /// <summary>
        /// Keeps the joint reference read at construction. Its Parts.Count enables the nudge and
        /// clear commands, and its AppearanceLayout is what the toggles pass to ApplyAppearance.
        /// </summary>
        private Joint joint;
        /// <summary>
        /// Chosen in the constructor from the joint's appearance layout; stays at the enum's
        /// default when the layout is none of the three matched combinations.
        /// </summary>
        private Suggestions suggestion;
        /// <summary>
        /// Read only by Nest_PropertyChanged2, which returns before saving while this is true.
        /// </summary>
        private bool inUpdate;
        /// <summary>
        /// Each command field stays null until its property is first read, then holds that instance
        /// until the setter or ResetModalCommands replaces it.
        /// </summary>
        private ICommand rotateX90Command;
        private ICommand rotateY90Command;
        private ICommand rotateZ90Command;
        private ICommand clearOffsetXCommand;
        private ICommand clearOffsetYCommand;
        private ICommand clearOffsetZCommand;
        private ICommand clearRotateXCommand;
        private ICommand clearRotateYCommand;
        private ICommand clearRotateZCommand;
        private ICommand horizontalCommand;
        private ICommand verticalCommand;
        private ICommand rotateCCWCommand;
        private ICommand rotateCWCommand;
        private ICommand rotate90CCWCommand;
        private ICommand rotate180CCWCommand;
        private ICommand alignCommand;
        private ICommand backsplashCommand;
        private ICommand waterfallCommand;
        private ICommand buildupCommand;
        private ICommand capCommand;
        private ICommand flipCommand;
        private ICommand resetCommand;
        /// <summary>
        /// Index commands receive the row of LayoutOffsets they act on.
        /// </summary>
        private TelneVex2.TransformIndexCommand transform2DCommand;
        private TelneVex2.TransformIndexCommand transform3DCommand;
        private ICommand clearPresetCommand;
        private ICommand showImageEnhancementControlsCommand;
        private ICommand toggleLightingCommand;
        private ICommand toggleResolutionCommand;
        /// <summary>
        /// Both lock commands are held as DelegateCommand so that each one, and
        /// Nest_PropertyChanged, can call RaiseCanExecuteChanged on the other.
        /// </summary>
        private DelegateCommand toggleNestLockCommand;
        private DelegateCommand togglePreviewLockCommand;
        private ICommand toggleBackgroundCommand;
        private ICommand toggleHideHighlightsCommand;
        private ICommand toggleHideEdgesCommand;
        private ICommand partArrowsCommand;
        private ICommand toggleSnapCommand;
        private ICommand toggleSawCheckCommand;
        private ICommand toggleSeamsVisibleCommand;
        /// <summary>
        /// Local copies that the visibility setters compare against; they start false, so assigning
        /// false before any true changes nothing.
        /// </summary>
        private bool partArrowVisible;
        private bool sawCheckVisible;
        private bool seamsVisible;
        private BindingList<SawParameters> saws;
        /// <summary>
        /// Index into Saws; it starts at zero and is written by SelectedSawIndex and by the submit
        /// handler of DefineSawCommand.
        /// </summary>
        private int selectedSaw;
        /// <summary>
        /// Last collision state copied from the nest by OnCollisionChange; the Collision* flags are
        /// all derived from it.
        /// </summary>
        private CollisionLevel collisionFlag;
        private bool collisionSlabWarning;
        /// <summary>
        /// SetProperty raises PropertyChanged only when a different list instance is assigned;
        /// edits inside the list notify through BindingList itself.
        /// </summary>
        public BindingList<SawParameters> Saws
        {
            get => saws;
            set => SetProperty(ref saws, value);
        }

        /// <summary>
        /// Intro constructor called from scripting
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="dispatcher"></param>
        public MovementPanelViewModel(TelneVexForm parent,
            System.Windows.Threading.Dispatcher dispatcher = null)
        {
            // Stored first because the settings manager below is built from parent.SettingsFile.
            this.parent = parent;

            // The dispatcher is optional and is handed to the manager as given, null included.
            movementSettingsManager = new MovementSettingsManager(this.parent.SettingsFile, dispatcher);
            // A direct cast, so a DataContext that is not a JointViewModel throws
            // InvalidCastException here and the panel is never built.
            transformsModel = ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).TransformsModel;
            joint = parent.cutLayout.Joint;

            // AppearanceLayout packs an outline layout and a layout mode into one byte with a
            // bitwise OR, and each case must match the whole byte. For example, Waterfall combined
            // with FaceOut selects Suggestions.Waterfall, but Waterfall combined with any other
            // mode falls to the default case.
            switch (joint.AppearanceLayout)
            {
                case (byte)MaterialOutlineLayout.Waterfall | (byte)MaterialLayoutMode.FaceOut:

                    suggestion = Suggestions.Waterfall;
                    break;

                case (byte)MaterialOutlineLayout.Cap | (byte)MaterialLayoutMode.FaceOut:

                    suggestion = Suggestions.Cap;
                    break;

                case (byte)MaterialOutlineLayout.Buildup | (byte)MaterialLayoutMode.FaceOut:

                    suggestion = Suggestions.Buildup;
                    break;

                default:

                    // default(Suggestions) is 0, which matches none of the named members.
                    suggestion = default;
                    break;
            }

            // Settings are loaded per appearance layout byte, so each layout keeps its own panel
            // settings.
            movementSettings = movementSettingsManager.Load(joint.AppearanceLayout);

            // These go through the setters. Because the backing fields start false, a stored false
            // is skipped entirely, while a stored true toggles the form, redefines options,
            // applies appearance and saves. For seams, Nest.VisualizeSeamsEnabled is therefore set
            // here only when the stored value is true.
            PartArrowVisible = movementSettings.AppearDefinition.ShowPartArrows;
            SawCheckVisible = movementSettings.AppearDefinition.ShowSawCheck;
            SeamsVisible = movementSettings.AppearDefinition.ShowSeams;

            // A new list is built from the stored offsets, so later element replacements in
            // LayoutOffsets do not alter movementSettings.PreviewOffsets until
            // SaveMovementParameters copies them back.
            LayoutOffsets = new List<TelneVex2.TransformData>(movementSettings.PreviewOffsets);

            parent.PreviewLockToggle(movementSettings.PreviewLockVisible);
            // The form receives true only when the stored resolution code equals 4.
            parent.PreviewResolutionToggle(movementSettings.PreviewTextureResolution == 4);
            parent.NestLockToggle(movementSettings.NestLockVisible);

            HideHighlights = movementSettings.HideHighlights;
            HideEdges = movementSettings.HideEdges;

            InColorMatching = movementSettings.InColorMatching;
            ColorSampleDiameter = movementSettings.ColorSampleDiameter;

            // Restores the gnomon rotation on the form from the stored preview top mode.
            parent.GnomonRotation = movementSettings.PreviewTopMode;

            // The saw list is built by reflection. Only the first type named "sawparameters" in
            // each loaded assembly named ObtaNor is used, and the name match ignores case. The
            // instance comes from its parameterless constructor, so the list usually holds one
            // entry. If ObtaNor is loaded but has no such type, GetType throws.
            Saws = new BindingList<SawParameters>(
                AppDomain.CurrentDomain.GetAssemblies()
                    .Where(assembly => assembly.GetName().Name == "ObtaNor")
                    .Select(assembly => new[] { assembly.GetType("GarteLio.SawParameters", true, true) }
                        .Where(type => type.Name.ToLower() == "sawparameters"))
                    .Select(type => (SawParameters)Activator.CreateInstance(type.First()))
                    .ToList());

            // Falls back to ViewportDark when no color was stored. The value is written to a
            // static on PlacementDefinitionLoader, so it is shared rather than held per panel.
            PlacementDefinitionLoader.AppBackground = movementSettings.PreviewBackgroundColor ?? ViewportBackgroundColors.ViewportDark;

            // The panel follows its nest until it is disposed: its collision state, and a gnomon change
            // re-checks the lock commands and redraws.
            // Nest_PropertyChanged2 (save on every nest change) is not hooked: with inUpdate unset it
            // would copy the nest's offsets over the panel's own on each change.
            Nest.PropertyChanged += Nest_PropertyChanged;
            // Both handlers run for every nest property change, in the order they were added:
            // margins and lock refresh first, then the collision state.
            Nest.PropertyChanged += OnCollisionChange;
        }

        /// <summary>
        /// Gets the pixel location of the splitters
        /// </summary>
        public int SplitterLocation
        {
            // Read-only here; the splitter position comes straight from the loaded settings.
            get => movementSettings.SplitterLocation;
        }

        public TelneVex2.SavedTransformsModel TransformsModel { get => transformsModel; }
        /// <summary>
        /// Get-only, so the list instance is fixed after construction; the transform commands and
        /// SaveMovementParameters replace or copy its elements in place.
        /// </summary>
        public List<TelneVex2.TransformData> LayoutOffsets { get; }

        /// <summary>
        /// Without a preview this returns the panel's own LayoutOffsets list, so a caller that
        /// edits it edits the panel's state. With a preview, a list is fetched from
        /// transformsModel.Key on each read.
        /// </summary>
        public List<TelneVex2.TransformData> PreviewTransforms
        {
            get
            {
                if (!joint.HasPreview)
                {
                    return LayoutOffsets;
                }
                else
                {
                    return transformsModel.Key.GetOffsetTransforms();
                }
            }
        }

        /// <summary>
        /// Gets and sets the movement settings contour offset
        /// </summary>
        public Measurement ContourMargin
        {
            get => movementSettings.ContourMargin;
            set
            {
                // The comparison uses Measurement's != operator, so assigning an equal margin
                // neither saves nor refreshes.
                if (movementSettings.ContourMargin != value)
                {
                    movementSettings.ContourMargin = value;
                    movementSettingsManager.Save();

                    // Reassigning Nest.Joint to itself runs the nest's Joint setter again after
                    // the new margin has been saved.
                    Nest.Joint = Nest.Joint;

                    RaisePropertyChanged(nameof(ContourMargin));
                }
            }
        }

        /// <summary>
        /// Gets the current light deviation value from actual
        /// </summary>
        public string LightDeviationActual { get => $"{(180.0 / Math.PI) * Math.Acos(parent.Environment.LightingInCoverageActual):F2}\u00B0"; }

        /// <summary>
        /// Gets the current light deviation value from calculated
        /// </summary>
        public string LightDeviationCalc { get => $"{(180.0 / Math.PI) * Math.Acos(parent.Environment.LightingInCoverage):F2}\u00B0"; }

        /// <summary>
        /// True when any one holds: the user lock, the setting that forces a lock, or an active
        /// gnomon interaction. For example, with the user lock off and no forced lock, dragging the
        /// gnomon still reports the preview as locked.
        /// </summary>
        public bool PartsLockedPreview
        {
            get => PartsLockedPreviewBackingstore || movementSettings.ForcePartsLockedPreview ||
                Nest.GnomonInteraction != InteractWith.None;
        }

        /// <summary>
        /// Same rule as PartsLockedPreview, using the nest lock's backing store and its own forced
        /// setting.
        /// </summary>
        public bool PartsLockedNest
        {
            get => PartsLockedNestBackingstore || movementSettings.ForcePartsLockedNest ||
                Nest.GnomonInteraction != InteractWith.None;
        }

        /// <summary>
        /// Gets and sets whether highlights are hidden
        /// </summary>
        public bool HideHighlights
        {
            get => movementSettings.HideHighlights;
            set
            {
                if (movementSettings.HideHighlights != value)
                {
                    movementSettings.HideHighlights = value;
                    // Saves only on a real change. Toggling through ToggleHideHighlights also
                    // reapplies the appearance, which this setter does not do.
                    movementSettingsManager.Save();

                    RaisePropertyChanged(nameof(HideHighlights));
                }
            }
        }

        /// <summary>
        /// Gets and sets whether edges are hidden
        /// </summary>
        public bool HideEdges
        {
            get => movementSettings.HideEdges;
            set
            {
                if (movementSettings.HideEdges != value)
                {
                    movementSettings.HideEdges = value;
                    movementSettingsManager.Save();

                    RaisePropertyChanged(nameof(HideEdges));
                }
            }
        }

        /// <summary>
        /// Gets the current calibration effect percentage
        /// </summary>
        public int CalibrationQualityOpacity
        {

            // Settings store a fraction and the panel shows a percentage. The cast truncates
            // toward zero, so 0.755 reads as 75.
            get => (int)(movementSettings.CalibrationQualityOpacity * 100.0);

            // The setter divides by 100, so 40 becomes 0.4. It does not save or raise
            // PropertyChanged.
            set => movementSettings.CalibrationQualityOpacity = value / 100.0;
        }

        public double ColorSampleMinDiameter { get => movementSettings.ColorSampleMinDiameter; }

        public double ColorSampleMaxDiameter { get => movementSettings.ColorSampleMaxDiameter; }

        /// <summary>
        /// Slider tick
        /// </summary>
        public double DiameterTick { get => (movementSettings.ColorSampleMaxDiameter - movementSettings.ColorSampleMinDiameter) / 10.0; }

        /// <summary>
        /// Diameter slider tool tip
        /// </summary>
        public string DiameterInfo { get => $"Adjust the size of the color sampling area used to compute a light baseline representative of the display environment."; }

        /// <summary>
        /// Column header text for the color sample diameter
        /// </summary>
        public string ColorSampleDiameterText { get => ObtaNor.TelneVex.Properties.Resources.DialogMovementColorSampleSize; }
        /// <summary>
        /// The minimum and maximum slider captions come from the same resource table as the
        /// diameter caption.
        /// </summary>
        public string ColorSampleMinDiameterText { get => ObtaNor.TelneVex.Properties.Resources.DialogMovementColorSampleSizeMin; }
        public string ColorSampleMaxDiameterText { get => ObtaNor.TelneVex.Properties.Resources.DialogMovementColorSampleSizeMax; }

        /// <summary>
        /// Gets and sets the color sample size in mm
        /// </summary>
        public double ColorSampleDiameter
        {
            get => movementSettings.ColorSampleDiameter;
            set
            {
                // An equal value returns early, so nothing is saved and no capture is requested.
                if (movementSettings.ColorSampleDiameter != value)
                {
                    movementSettings.ColorSampleDiameter = value;
                    movementSettingsManager.Save();

                    // Sets the environment's CaptureOneBuffer flag after the change is saved, as
                    // ToggleResolutionAction does when the resolution differs.
                    parent.Environment.CaptureOneBuffer = true;

                    RaisePropertyChanged(nameof(ColorSampleDiameter));
                }
            }
        }

        public bool InColorMatching
        {
            get => movementSettings.InColorMatching;

            set
            {
                if (movementSettings.InColorMatching != value)
                {
                    movementSettings.InColorMatching = value;
                    // Goes through ColorMatchingEnabled, whose setter hands the value to the form
                    // rather than to movementSettings.
                    ColorMatchingEnabled = value;
                    movementSettingsManager.Save();

                    RaisePropertyChanged(nameof(InColorMatching));
                }
            }
        }
        public bool InCalibrationQuality
        {
            get => movementSettings.InCalibrationQuality;

            set
            {
                // Both switching on and switching off reset the calibration values below to fixed
                // defaults.
                if (movementSettings.InCalibrationQuality != value)
                {
                    movementSettings.InCalibrationQuality = value;
                    // Opacity returns to 1.0, which CalibrationQualityOpacity reads as 100.
                    movementSettings.CalibrationQualityOpacity = 1.0;
                    // Sets the diameter range to 1 to 4 inches and the current diameter to 2.7
                    // inches, converted with Units.inchtomm. With 25.4 mm per inch these come to
                    // 25.4, 101.6 and 68.58 mm.
                    movementSettings.ColorSampleMaxDiameter = Units.inchtomm * 4.0;
                    movementSettings.ColorSampleMinDiameter = Units.inchtomm * 1;
                    // Written straight to the settings, not through ColorSampleDiameter, so the
                    // capture flag that setter raises is not set here.
                    movementSettings.ColorSampleDiameter = Units.inchtomm * 2.7;

                    ColorMatchingEnabled = value;
                    movementSettingsManager.Save();

                    // The opacity and diameter are raised by name because their settings were
                    // overwritten directly above.
                    RaisePropertyChanged(nameof(InCalibrationQuality));
                    RaisePropertyChanged(nameof(CalibrationQualityOpacity));
                    RaisePropertyChanged(nameof(ColorSampleDiameter));
                }
            }
        }


        public bool ColorMatchingEnabled
        {
            // The getter reads the stored flag while the setter only calls the form, so a read
            // right after a write shows whatever the form stored.
            get => movementSettings.ColorMatchingEnabled;

            set => parent.ToggleColorMatch(value);
        }

        /// <summary>
        /// Gets and sets the first part offset X
        /// </summary>
        public Measurement OrientOffsetX
        {
            // In vertical orientation the panel's X shows the nest's Y offset and its Y shows X,
            // so the fields follow the layout as drawn. The getter reads the OffsetX/OffsetY
            // properties and wraps them in the joint's unit.
            get => new Measurement(
                parent.Orientation == Orientation.Vertical ? OffsetY : OffsetX,
                Nest.Joint);
            // A conditional ref picks the offsetY or offsetX field and assigns millimetres
            // straight into it, not through the OffsetX/OffsetY properties; OrientOffsetZ instead
            // goes through OffsetZ. For example, when vertical, entering 10 mm for X sets offsetY
            // to 10.
            set => (parent.Orientation == Orientation.Vertical ? ref offsetY : ref offsetX) = value.InMillimeters;
        }

        /// <summary>
        /// Gets and sets the first part offset Y
        /// </summary>
        public Measurement OrientOffsetY
        {
            get => new Measurement(
                parent.Orientation == Orientation.Vertical ? OffsetX : OffsetY,
                Nest.Joint);
            // The mirror of OrientOffsetX: when vertical, the panel's Y writes the offsetX field.
            set => (parent.Orientation == Orientation.Vertical ? ref offsetX : ref offsetY) = value.InMillimeters;
        }

        /// <summary>
        /// Gets and sets the first part offset Z
        /// </summary>
        public Measurement OrientOffsetZ
        {
            get => new Measurement(OffsetZ, Nest.Joint);
            // Z is never swapped by orientation and is set through the OffsetZ property.
            set => OffsetZ = value.InMillimeters;
        }

        /// <summary>
        /// Gets and sets the first part rotation X
        /// </summary>
        public Measurement OrientRotateX
        {
            get => new Measurement(
                parent.Orientation == Orientation.Vertical ? RotationY : RotationX,
                Nest.Joint);
            // Rotations are swapped by orientation just like offsets, but are stored in degrees
            // through value.InDegrees.
            set => (parent.Orientation == Orientation.Vertical ? ref rotationY : ref rotationX) = value.InDegrees;
        }

        /// <summary>
        /// Gets and sets the first part rotation Y
        /// </summary>
        public Measurement OrientRotateY
        {
            get => new Measurement(
                parent.Orientation == Orientation.Vertical ? RotationX : RotationY,
                Nest.Joint);
            set => (parent.Orientation == Orientation.Vertical ? ref rotationX : ref rotationY) = value.InDegrees;
        }

        /// <summary>
        /// Gets and sets the first part rotation Z
        /// </summary>
        public Measurement OrientRotateZ
        {
            get => new Measurement(RotationZ, Nest.Joint);
            // Z rotation is never swapped and is set through the RotationZ property in degrees.
            set => RotationZ = value.InDegrees;
        }

        /// <summary>
        /// Gets and sets the arrow key nudge distance
        /// </summary>
        public Measurement NudgeXY
        {
            get => new Measurement(movementSettings.NudgeXY, Nest.Joint);
            set
            {
                // The stored distance is wrapped in the joint's unit first, so the comparison is
                // between like measurements.
                var x = new Measurement(movementSettings.NudgeXY, Nest.Joint);

                if (x != value)
                {
                    // Stored in millimetres whatever unit the value arrived in.
                    movementSettings.NudgeXY = value.InMillimeters;
                    movementSettingsManager.Save();

                    RaisePropertyChanged(nameof(NudgeXY));
                }
            }
        }

        /// <summary>
        /// Gets and sets the rotation nudge angle
        /// </summary>
        public Measurement NudgeAngle
        {
            get => new Measurement(movementSettings.NudgeAngle, Nest.Joint);
            set
            {
                var x = new Measurement(movementSettings.NudgeAngle, Nest.Joint);

                if (x != value)
                {
                    // Stored in degrees; the RotateX90/Y90/Z90 commands add this angle on each
                    // press.
                    movementSettings.NudgeAngle = value.InDegrees;
                    movementSettingsManager.Save();

                    RaisePropertyChanged(nameof(NudgeAngle));
                }
            }
        }

        /// <summary>
        /// Gets and sets whether the enhanced flag is visible
        /// </summary>
        public bool EnhancedAvailable
        {
            // Lives on the nest, not in movementSettings, so this flag is not saved by the
            // manager.
            get => Nest.UseEnhanced;

            set
            {
                if (Nest.UseEnhanced != value)
                {
                    Nest.UseEnhanced = value;

                    // The flag text and tooltip are computed from Nest.UseEnhanced, so they are
                    // raised together with the flag.
                    RaisePropertyChanged(nameof(EnhancedFlagText));
                    RaisePropertyChanged(nameof(EnhancedFlagInfo));
                    RaisePropertyChanged(nameof(EnhancedAvailable));
                }
            }
        }

        public string EnhancedFlagText { get => Nest.UseEnhanced ? "Enabled" : "Disabled"; }

        public string EnhancedFlagInfo
        {
            // The switch expression picks the verb opposite to the current state: "Disable" while
            // enhanced images are on, "Enable" otherwise.
            get => $"{Nest.UseEnhanced switch { true => "Disable", _ => "Enable" }} using auto-enhanced slab images.\n\n" +
                    "TelneVex®'s image enhancement solution visibly enhances slab images to improve feature delineation.\n" +
                    "[ALT+E] toggles between original and enhancement images (recommended Aggressive/Heavily saturated slabs)";
        }

        /// <summary>
        /// Gets the saw kerf
        /// </summary>
        public Measurement SawKerf
        {
            // The kerf is read from the nest each time and shown in the joint's unit.
            get => new Measurement(Nest.SawKerf, Nest.Joint);
        }

        /// <summary>
        /// Gets the saw diameter
        /// </summary>
        public Measurement SawDiameter
        {
            // The nest holds a radius, so the diameter is twice it; a 175 mm radius is shown as a
            // 350 mm diameter in the joint's unit.
            get => new Measurement(2.0 * Nest.SawRadius, Nest.Joint);
        }

        /// <summary>
        /// Gets and sets the slab interference margin
        /// used by saw collision check
        /// </summary>
        public Measurement SlabMargin
        {
            get
            {
                // The slab margin is shown in the slab joint's unit, while PartMargin uses the
                // part joint's unit.
                return new Measurement(movementSettings.SlabMargin, Nest.JointSlab);
            }
            set
            {
                // The getter reads movementSettings.SlabMargin while the setter hands millimetres
                // to parent.SlabMargin. Nest_PropertyChanged routes the form's value back through
                // this setter on every nest change.
                parent.SlabMargin = value.InMillimeters;
            }
        }

        /// <summary>
        /// Gets and sets the part interference margin
        /// used by saw collision check
        /// </summary>
        public Measurement PartMargin
        {
            get
            {
                return new Measurement(movementSettings.PartMargin, Nest.Joint);
            }
            set
            {
                // Like SlabMargin, the setter writes to the form and the getter reads the
                // settings.
                parent.PartMargin = value.InMillimeters;
            }
        }

        /// <summary>
        /// Gets the gnomon interaction model
        /// </summary>
        public InteractWith GnomonInteraction => Nest.GnomonInteraction;

        /// <summary>
        /// Gets and sets the part arrow visible state
        /// </summary>
        public bool PartArrowVisible
        {
            get => partArrowVisible;
            set
            {
                // Assigning the current value does nothing, and the arrows on the parent are
                // toggled only when they differ from the new value.
                if (partArrowVisible == value)
                {
                    return;
                }

                // The field is updated before the form is checked, so the comparison below is
                // against the new value.
                partArrowVisible = value;

                if (parent.ShowArrows != value)
                {
                    parent.ToggleShowArrows();
                }
                // The setting is written before DefineOptions and ApplyAppearance run, so both see
                // the new value if they read it.
                movementSettings.AppearDefinition.ShowPartArrows = partArrowVisible;

                ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).DefineOptions();
                parent.ApplyAppearance(joint.AppearanceLayout);

                // Parts are refreshed before saving, so the view already shows the change if the
                // save throws.
                Nest.ForceRefreshParts();
                movementSettingsManager.Save();

                RaisePropertyChanged(nameof(PartArrowVisible));
            }
        }
        /// <summary>
        /// Rotation about the X axis command
        /// </summary>
        public System.Windows.Input.ICommand RotateX90Command
        {
            // Each press adds the stored nudge angle, not a fixed 90 degrees, through
            // Measurement's + operator and the OrientRotateX setter. For example, with a 5 degree
            // nudge, three presses turn 15 degrees about the orientation-mapped X axis.
            get => rotateX90Command ??
                (rotateX90Command = new CommandHandler
                    (() =>
                    {
                        OrientRotateX += new Measurement(movementSettings.NudgeAngle, Nest.Joint); ;
                    },
                    () => joint.Parts.Count > 0));
            set => rotateX90Command = value;
        }

        /// <summary>
        /// Rotation about the Y axis command
        /// </summary>
        public System.Windows.Input.ICommand RotateY90Command
        {
            get => rotateY90Command ??
                (rotateY90Command = new CommandHandler
                    (() =>
                    {
                        // The orientation mapping applies, so when vertical this adds to the
                        // rotationX field.
                        OrientRotateY += new Measurement(movementSettings.NudgeAngle, Nest.Joint); ;
                    },
                    () => joint.Parts.Count > 0));
            set => rotateY90Command = value;
        }

        /// <summary>
        /// Rotation about the Z axis command
        /// </summary>
        public System.Windows.Input.ICommand RotateZ90Command
        {
            get => rotateZ90Command ??
                (rotateZ90Command = new CommandHandler
                    (() =>
                    {
                        // Z rotation is not swapped, so this always adds to RotationZ.
                        OrientRotateZ += new Measurement(movementSettings.NudgeAngle, Nest.Joint);
                    },
                    () => joint.Parts.Count > 0));
            set => rotateZ90Command = value;
        }

        /// <summary>
        /// Clears the X offset command
        /// </summary>
        public System.Windows.Input.ICommand ClearOffsetXCommand
        {
            get => clearOffsetXCommand ??
                (clearOffsetXCommand = new CommandHandler
                    (() =>
                    {
                        // Assigns Nest.Joint.unitType, converted to a Measurement, and the setter
                        // stores that measurement's millimetres into the orientation-mapped field.
                        OrientOffsetX = Nest.Joint.unitType;
                    },
                    () => joint.Parts.Count > 0));
            set => clearOffsetXCommand = value;
        }

        /// <summary>
        /// Clears the Y offset command
        /// </summary>
        public System.Windows.Input.ICommand ClearOffsetYCommand
        {
            get => clearOffsetYCommand ??
                (clearOffsetYCommand = new CommandHandler
                    (() =>
                    {
                        // The can-execute test is written as a block here but checks the same part
                        // count as the other clear commands.
                        OrientOffsetY = Nest.Joint.unitType;
                    },
                    () =>
                    {
                        return joint.Parts.Count > 0;
                    }));
            set => clearOffsetYCommand = value;
        }

        /// <summary>
        /// Clears the Z offset command
        /// </summary>
        public System.Windows.Input.ICommand ClearOffsetZCommand
        {
            get => clearOffsetZCommand ??
                (clearOffsetZCommand = new CommandHandler
                    (() =>
                    {
                        OrientOffsetZ = Nest.Joint.unitType;
                    },
                    () => joint.Parts.Count > 0));
            set => clearOffsetZCommand = value;
        }

        /// <summary>
        /// Clears the X rotation command
        /// </summary>
        public System.Windows.Input.ICommand ClearRotateXCommand
        {
            get => clearRotateXCommand ??
                (clearRotateXCommand = new CommandHandler
                    (() =>
                    {
                        // DegreeZero comes from the statically imported Constants and goes through
                        // the degree setter.
                        OrientRotateX = DegreeZero;
                    },
                    () => joint.Parts.Count > 0));
            set => clearRotateXCommand = value;
        }

        /// <summary>
        /// Clears the Y rotation command
        /// </summary>
        public System.Windows.Input.ICommand ClearRotateYCommand
        {
            get => clearRotateYCommand ??
                (clearRotateYCommand = new CommandHandler
                    (() =>
                    {
                        OrientRotateY = DegreeZero;
                    },
                    () => joint.Parts.Count > 0));
            set => clearRotateYCommand = value;
        }

        /// <summary>
        /// Clears the Z rotation command
        /// </summary>
        public System.Windows.Input.ICommand ClearRotateZCommand
        {
            get => clearRotateZCommand ??
                (clearRotateZCommand = new CommandHandler
                    (() =>
                    {
                        OrientRotateZ = DegreeZero;
                    },
                    () => joint.Parts.Count > 0));
            set => clearRotateZCommand = value;
        }



        /// <summary>
        /// Horizontal orientation command
        /// </summary>
        public System.Windows.Input.ICommand HorizontalCommand
        {
            // The joint view model is switched first, then parent.Orientation. The Orient*
            // properties read parent.Orientation on every access, so from then on X and Y map to
            // the unswapped fields.
            get => horizontalCommand ??
                (horizontalCommand = new CommandHandler
                    (() =>
                    {
                        ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).Horizontal();

                        parent.Orientation = Orientation.Horizontal;
                    },
                    () => true));
            set => horizontalCommand = value;
        }

        /// <summary>
        /// Vertical orientation command
        /// </summary>
        public System.Windows.Input.ICommand VerticalCommand
        {
            get => verticalCommand ??
                (verticalCommand = new CommandHandler
                    (() =>
                    {
                        ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).Vertical();

                        // After this, the panel's X edits the nest's Y and its Y edits X.
                        parent.Orientation = Orientation.Vertical;
                    },
                    () => true));
            set => verticalCommand = value;
        }

        /// <summary>
        /// CCW rotation command
        /// </summary>
        public System.Windows.Input.ICommand RotateCCWCommand
        {
            // Rotation, alignment and orientation changes are handed whole to the joint view
            // model; the panel keeps no state for them.
            get => rotateCCWCommand ??
                (rotateCCWCommand = new CommandHandler
                    (() =>
                    {
                        ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).RotateCCW();
                    },
                    () => true));
            set => rotateCCWCommand = value;
        }

        /// <summary>
        /// CW rotation command
        /// </summary>
        public System.Windows.Input.ICommand RotateCWCommand
        {
            get => rotateCWCommand ??
                (rotateCWCommand = new CommandHandler
                    (() =>
                    {
                        ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).RotateCW();
                    },
                    () => true));
            set => rotateCWCommand = value;
        }

        /// <summary>
        /// 90 CCW rotation command
        /// </summary>
        public System.Windows.Input.ICommand Rotate90CCWCommand
        {
            get => rotate90CCWCommand ??
                (rotate90CCWCommand = new CommandHandler
                    (() =>
                    {
                        ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).Rotate90CCW();
                    },
                    () => true));
            set => rotate90CCWCommand = value;
        }

        /// <summary>
        /// 180 CCW rotation command
        /// </summary>
        public System.Windows.Input.ICommand Rotate180CCWCommand
        {
            // Calls the joint view model's Rotate180.
            get => rotate180CCWCommand ??
                (rotate180CCWCommand = new CommandHandler
                    (() =>
                    {
                        ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).Rotate180();
                    },
                    () => true));
            set => rotate180CCWCommand = value;
        }


        /// <summary>
        /// Align command
        /// </summary>
        public System.Windows.Input.ICommand AlignCommand
        {
            get => alignCommand ??
                (alignCommand = new CommandHandler
                    (() =>
                    {
                        ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).Align();
                    },
                    () => true));
            set => alignCommand = value;
        }

        /// <summary>
        /// Apply backsplash aplication to the joint
        /// </summary>
        public System.Windows.Input.ICommand BacksplashCommand
        {
            get => backsplashCommand ??
                (backsplashCommand = new CommandHandler
                    (() =>
                    {
                        // Rebuilds the appearance with a new outline layout while keeping the main
                        // and mode materials taken from the current appearance. The setting is
                        // saved before ApplyAppearance runs, so the stored and applied appearance
                        // match.
                        movementSettings.AppearDefinition.Appearance = MaterialHelpers.MakeMaterial(
                            MaterialOutlineLayout.Backsplash,
                            MaterialHelpers.GetMainMaterial(movementSettings.AppearDefinition.Appearance),
                            MaterialHelpers.GetModeMaterial(movementSettings.AppearDefinition.Appearance));

                        // This command passes the stored appearance to ApplyAppearance, while the
                        // visibility toggles pass joint.AppearanceLayout.
                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);
                    },
                    () => true));
            set => backsplashCommand = value;
        }

        /// <summary>
        /// Apply waterfall aplication to the joint
        /// </summary>
        public System.Windows.Input.ICommand WaterfallCommand
        {
            get => waterfallCommand ??
                (waterfallCommand = new CommandHandler
                    (() =>
                    {
                        // Same steps as BacksplashCommand, with the Waterfall outline.
                        movementSettings.AppearDefinition.Appearance = MaterialHelpers.MakeMaterial(
                            MaterialOutlineLayout.Waterfall,
                            MaterialHelpers.GetMainMaterial(movementSettings.AppearDefinition.Appearance),
                            MaterialHelpers.GetModeMaterial(movementSettings.AppearDefinition.Appearance));

                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);
                    },
                    () => true));
            set => waterfallCommand = value;
        }

        /// <summary>
        /// Apply buildup aplication to the joint
        /// </summary>
        public System.Windows.Input.ICommand BuildupCommand
        {
            get => buildupCommand ??
                (buildupCommand = new CommandHandler
                    (() =>
                    {
                        // Same steps as BacksplashCommand, with the Buildup outline.
                        movementSettings.AppearDefinition.Appearance = MaterialHelpers.MakeMaterial(
                            MaterialOutlineLayout.Buildup,
                            MaterialHelpers.GetMainMaterial(movementSettings.AppearDefinition.Appearance),
                            MaterialHelpers.GetModeMaterial(movementSettings.AppearDefinition.Appearance));

                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);
                    },
                    () => true));
            set => buildupCommand = value;
        }

        /// <summary>
        /// Apply cap aplication to the joint
        /// </summary>
        public System.Windows.Input.ICommand CapCommand
        {
            get => capCommand ??
                (capCommand = new CommandHandler
                    (() =>
                    {
                        // Same steps as BacksplashCommand, with the Cap outline.
                        movementSettings.AppearDefinition.Appearance = MaterialHelpers.MakeMaterial(
                            MaterialOutlineLayout.Cap,
                            MaterialHelpers.GetMainMaterial(movementSettings.AppearDefinition.Appearance),
                            MaterialHelpers.GetModeMaterial(movementSettings.AppearDefinition.Appearance));

                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);
                    },
                    () => true));
            set => capCommand = value;
        }

        /// <summary>
        /// Apply flip from previous layout to the joint
        /// </summary>
        public System.Windows.Input.ICommand FlipCommand
        {
            get => flipCommand ??
                (flipCommand = new CommandHandler
                    (() =>
                    {
                        // Same steps as BacksplashCommand, with the Flip outline.
                        movementSettings.AppearDefinition.Appearance = MaterialHelpers.MakeMaterial(
                            MaterialOutlineLayout.Flip,
                            MaterialHelpers.GetMainMaterial(movementSettings.AppearDefinition.Appearance),
                            MaterialHelpers.GetModeMaterial(movementSettings.AppearDefinition.Appearance));

                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);
                    },
                    () => true));
            set => flipCommand = value;
        }

        /// <summary>
        /// Apply reset aplication to the joint
        /// </summary>
        public System.Windows.Input.ICommand ResetCommand
        {
            get => resetCommand ??
                (resetCommand = new CommandHandler
                    (() =>
                    {
                        // Same steps as BacksplashCommand, with the Reset outline.
                        movementSettings.AppearDefinition.Appearance = MaterialHelpers.MakeMaterial(
                            MaterialOutlineLayout.Reset,
                            MaterialHelpers.GetMainMaterial(movementSettings.AppearDefinition.Appearance),
                            MaterialHelpers.GetModeMaterial(movementSettings.AppearDefinition.Appearance));

                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);
                    },
                    () => true));
            set => resetCommand = value;
        }

        /// <summary>
        /// 2D transformation command
        /// </summary>
        public TelneVex2.TransformIndexCommand Transform2DCommand
        {
            get => transform2DCommand ??
                (transform2DCommand = new TelneVex2.TransformIndexCommand
                    ((int index) =>
                    {
                        // Flips the row's Auto2D flag in place, then puts a new TransformData
                        // copied from it into the same slot, so the slot holds a fresh object. An
                        // index outside the list throws ArgumentOutOfRangeException before
                        // anything changes.
                        LayoutOffsets[index].Auto2D = !LayoutOffsets[index].Auto2D;
                        LayoutOffsets[index] = new TelneVex2.TransformData(LayoutOffsets[index]);

                        // Requests new nest layouts after each toggle so the changed flag takes
                        // effect.
                        jointViewModel.RequestNestLayouts();

                    },
                    (int index) => true));
            set => transform2DCommand = value;
        }

        /// <summary>
        /// 3D transformation command
        /// </summary>
        public TelneVex2.TransformIndexCommand Transform3DCommand
        {
            get => transform3DCommand ??
                (transform3DCommand = new TelneVex2.TransformIndexCommand
                    ((int index) =>
                    {
                        // Same as Transform2DCommand, for the Auto3D flag.
                        LayoutOffsets[index].Auto3D = !LayoutOffsets[index].Auto3D;
                        LayoutOffsets[index] = new TelneVex2.TransformData(LayoutOffsets[index]);

                        jointViewModel.RequestNestLayouts();

                    },
                    (int index) => true));
            set => transform3DCommand = value;
        }

        /// <summary>
        /// Clear the current tag preset command
        /// </summary>
        public System.Windows.Input.ICommand ClearPresetCommand
        {
            get => clearPresetCommand ??
                (clearPresetCommand = new CommandHandler
                    (() =>
                    {
                        // Clears the nest's slab preset; it is always enabled, even when no preset
                        // is set.
                        Nest.SlabPreset = null;
                    },
                    () => true));
            set => clearPresetCommand = value;
        }

        /// <summary>
        /// Toggle lighting command
        /// </summary>
        public System.Windows.Input.ICommand ToggleLightingCommand
        {
            get => toggleLightingCommand ??
                (toggleLightingCommand = new CommandHandler
                    (() =>
                    {
                        // Enabled only while the settings do not force lighting off.
                        ToggleLighting();
                    },
                    () => LightingEnabled));

            set => toggleLightingCommand = value;
        }

        public bool LightingEnabled
        {
            get => !movementSettings.ForceLightingDisabled;
        }

        /// <summary>
        /// For each of three commands, records whether its handler is assigned into the matching
        /// visibility flag, then clears the field so the next get builds a new command. The
        /// hide-highlight and hide-edge flags and the background flag are set this way. The method
        /// always returns true.
        /// </summary>
        public bool ResetModalCommands()
        {
            hideHighlightsVisable = InvokeVisibleExtension.HandlerIsAssigned(toggleHideHighlightsCommand);
            toggleHideHighlightsCommand = null;

            hideEdgesVisable = InvokeVisibleExtension.HandlerIsAssigned(toggleHideEdgesCommand);
            toggleHideEdgesCommand = null;

            backgroundVisible = InvokeVisibleExtension.HandlerIsAssigned(toggleBackgroundCommand);
            toggleBackgroundCommand = null;

            return true;
        }

        /// <summary>
        /// Toggle resolution command
        /// </summary>
        public System.Windows.Input.ICommand ToggleResolutionCommand
        {
            get => toggleResolutionCommand ??
                (toggleResolutionCommand = new CommandHandler
                    (() =>
                    {
                        // Passes Off while the form forces one resolution and On otherwise;
                        // enabled only while the form shows the resolution control.
                        ToggleResolutionAction(parent.ForceOneResolution ? ControlState.Off : ControlState.On);
                    },
                    () => parent.PreviewResolutionVisible));

            set => toggleResolutionCommand = value;
        }

        public DelegateCommand ToggleNestLockCommand
        {
            get => toggleNestLockCommand ??
                (toggleNestLockCommand = new DelegateCommand
                    (() =>
                    {
                        // Passes Off while the nest lock is held and On otherwise, then copies the
                        // resulting backing store into the settings.
                        ToggleNestLockAction(PartsLockedNestBackingstore ? ControlState.Off : ControlState.On);

                        // The preview lock command writes this same NestPartsLocked setting, so
                        // the setting holds whichever lock command ran last.
                        movementSettings.AppearDefinition.NestPartsLocked = PartsLockedNestBackingstore;
                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);


                        // The preview lock's can-execute is re-checked after this command changes
                        // the shared state.
                        togglePreviewLockCommand.RaiseCanExecuteChanged();
                    },
                    () => parent.NestLockVisible));

            set => toggleNestLockCommand = value;
        }

        public DelegateCommand TogglePreviewLockCommand
        {
            get => togglePreviewLockCommand ??
                (togglePreviewLockCommand = new DelegateCommand
                    (() =>
                    {
                        // Mirror of the nest lock command: toggles the preview lock, stores it,
                        // saves and reapplies the appearance.
                        TogglePreviewLockAction(PartsLockedPreviewBackingstore ? ControlState.Off : ControlState.On);

                        movementSettings.AppearDefinition.NestPartsLocked = PartsLockedPreviewBackingstore;
                        movementSettingsManager.Save();
                        parent.ApplyAppearance(movementSettings.AppearDefinition.Appearance);

                        // The nest lock's can-execute is re-checked after this command runs.
                        toggleNestLockCommand.RaiseCanExecuteChanged();
                    },
                    () => parent.PreviewLockVisible));

            set => togglePreviewLockCommand = value;
        }

        /// <summary>
        /// Toggle background command
        /// </summary>
        public System.Windows.Input.ICommand ToggleBackgroundCommand
        {
            get => toggleBackgroundCommand ??
                (toggleBackgroundCommand = new CommandHandler
                    (() =>
                    {
                        ToggleBackground();

                        // Raised here because ToggleBackground does not notify
                        // EnvironmentBackgroundLeft itself.
                        RaisePropertyChanged(nameof(EnvironmentBackgroundLeft));
                    },
                    () => true));
            set => toggleBackgroundCommand = value;
        }

        /// <summary>
        /// Toggle hide highlights command
        /// </summary>
        public System.Windows.Input.ICommand ToggleHideHighlights
        {
            get => toggleHideHighlightsCommand ??
                (toggleHideHighlightsCommand = new CommandHandler
                    (() =>
                    {
                        // The setter saves and notifies; the appearance is then reapplied using
                        // the joint's layout so the change is drawn.
                        HideHighlights = !HideHighlights;

                        parent.ApplyAppearance(joint.AppearanceLayout);
                    },
                    () => parent.HideHighlightsVisible));
            set => toggleHideHighlightsCommand = value;
        }

        /// <summary>
        /// Toggle hide edges command
        /// </summary>
        public System.Windows.Input.ICommand ToggleHideEdges
        {
            get => toggleHideEdgesCommand ??
                (toggleHideEdgesCommand = new CommandHandler
                    (() =>
                    {
                        // Same pattern as ToggleHideHighlights, for edges.
                        HideEdges = !HideEdges;

                        parent.ApplyAppearance(joint.AppearanceLayout);
                    },
                    () => parent.HideEdgesVisible));
            set => toggleHideEdgesCommand = value;
        }

        /// <summary>
        /// Toggle snap command
        /// </summary>
        public System.Windows.Input.ICommand ToggleSnapCommand
        {
            get => toggleSnapCommand ??
                (toggleSnapCommand = new CommandHandler
                    (() =>
                    {
                        // Enabled only while snapping is not already in effect, so this command
                        // can turn snapping on but not off.
                        Nest.Snap();
                    },
                    () => !SnapEnabled));
            set => toggleSnapCommand = value;
        }

        /// <summary>
        /// Toggle part arrow command
        /// </summary>
        public System.Windows.Input.ICommand TogglePartArrowCommand
        {
            get => partArrowsCommand ??
                (partArrowsCommand = new CommandHandler
                    (() =>
                    {
                        ToggleShowArrows();
                    },
                    () => true));
            set => partArrowsCommand = value;
        }

        /// <summary>
        /// Image enhancement test command
        /// </summary>
        public System.Windows.Input.ICommand ShowImageEnhancementControlsCommand
        {

            get => showImageEnhancementControlsCommand ??
                (showImageEnhancementControlsCommand = new CommandHandler
                    (() =>
                    {
                        // Opens the image enhancement control through the form's drawroot; enabled
                        // only while ImageEnhancementEnabled holds.
                        parent.drawroot.Start(InvokeChildControl.ImageEnhancementControl);
                    },
                    () => ImageEnhancementEnabled));

            set => showImageEnhancementControlsCommand = value;

        }

        /// <summary>
        /// Gets and sets whether the saw check arrow is visible
        /// </summary>
        public bool SawCheckVisible
        {
            get
            {
                return sawCheckVisible;
            }
            set
            {
                // Same pattern as PartArrowVisible: no work on an equal value, and the form's
                // toggle is called only when its state differs.
                if (sawCheckVisible != value)
                {
                    sawCheckVisible = value;

                    if (parent.SawCheckVisible != value)
                    {
                        parent.SawCheckToggle();
                    }

                    movementSettings.AppearDefinition.ShowSawCheck = sawCheckVisible;

                    ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).DefineOptions();
                    parent.ApplyAppearance(joint.AppearanceLayout);

                    movementSettingsManager.Save();

                    RaisePropertyChanged(nameof(SawCheckVisible));
                }
            }
        }

        /// <summary>
        /// Saw checkbox command
        /// </summary>
        public System.Windows.Input.ICommand ToggleSawCheckCommand
        {
            get => toggleSawCheckCommand ??
                (toggleSawCheckCommand = new CommandHandler
                    (() =>
                    {
                        // Comparing with false negates the current value, so each press flips it
                        // through the setter.
                        SawCheckVisible = SawCheckVisible == false;
                    },
                    () => true));

            set => toggleSawCheckCommand = value;
        }

        /// <summary>
        /// Seams checkbox command
        /// </summary>
        public System.Windows.Input.ICommand ToggleSeamsVisibleCommand
        {
            get => toggleSeamsVisibleCommand ??
                (toggleSeamsVisibleCommand = new CommandHandler
                    (() =>
                    {
                        SeamsVisible = SeamsVisible == false;
                    },
                    () => true));

            set => toggleSeamsVisibleCommand = value;
        }

        /// <summary>
        /// Gets and sets whether the seam visualization is visible
        /// </summary>
        public bool SeamsVisible
        {
            get
            {
                return seamsVisible;
            }
            set
            {
                if (seamsVisible != value)
                {
                    seamsVisible = value;

                    // Seams go straight to the nest; unlike arrows and saw check, no options are
                    // redefined.
                    Nest.VisualizeSeamsEnabled = value;

                    movementSettings.AppearDefinition.ShowSeams = seamsVisible;

                    parent.ApplyAppearance(joint.AppearanceLayout);

                    movementSettingsManager.Save();

                    RaisePropertyChanged(nameof(SeamsVisible));
                }
            }
        }

        public bool UsePartialResolutionTextures
        {
            // True only when the stored resolution equals PartialRes; ToggleResolutionAction
            // raises this after changing it.
            get => movementSettings.PreviewTextureResolution == PartialRes;
        }

        /// <summary>
        /// Gets whether snapping is in effect
        /// </summary>
        public bool SnapEnabled
        {
            get => Nest.SnapEnabled;
        }

        private void ToggleNestLockAction(ControlState toggled)
        {
            // The lock becomes true when the requested state matches the lock button's visibility.
            // For example, visible and On gives true, visible and Off gives false, and hidden and
            // Off gives true.
            PartsLockedNestBackingstore = toggled ==
                (parent.NestLockVisible ? ControlState.On : ControlState.Off);

            // The form's visibility is saved, so the constructor restores it through
            // NestLockToggle on the next load.
            movementSettings.NestLockVisible = parent.NestLockVisible;
            movementSettingsManager.Save();

            // Called on every toggle, whatever the new lock value is.
            Nest.ToggleLockTransform();
        }

        private void TogglePreviewLockAction(ControlState toggled)
        {
            // Same truth table as the nest lock, against the preview lock's visibility.
            PartsLockedPreviewBackingstore = toggled == (parent.PreviewLockVisible ? ControlState.On : ControlState.Off);

            movementSettings.PreviewLockVisible = parent.PreviewLockVisible;
            movementSettingsManager.Save();

            // Holds the monitor of jointViewModel so the preview toggle and the board update run
            // together, excluding other code that locks the same object.
            lock (jointViewModel)
            {
                jointViewModel.PreviewLockToggle();
                parent.RequestUpdateboardState();
            }
        }

        private void ToggleResolutionAction(ControlState toggled)
        {
            // On selects PartialRes and Off selects FullRes; the choice is saved before the caches
            // are reset.
            movementSettings.PreviewTextureResolution = ControlState.On == toggled ? PartialRes : FullRes;
            movementSettingsManager.Save();

            // Asks for a new capture only when a preview exists and its calibration buffer was
            // cached at another resolution; otherwise the flag is cleared. GetEntryStats is not
            // called without a preview, because && stops at the first false.
            if (PreviewExists &&
                (movementSettings.PreviewTextureResolution !=
                TextureCache2<Texture2D>.GetEntryStats(calibrationBufferID).Resolution))
            {
                parent.Environment.CaptureOneBuffer = true;
            }
            else
            {
                parent.Environment.CaptureOneBuffer = false;
            }

            // Cached slab and part textures are dropped and the nest's resolution cleared before
            // the models are refreshed, so the refresh cannot reuse entries built at the old
            // resolution.
            MaterialCache<Texture2D>.Delete(ID.Slab);
            MaterialCache<Texture2D>.Delete(ID.Parts);
            Nest.ClearResolution();
            RaisePropertyChanged(nameof(UsePartialResolutionTextures));
            Nest.RefreshSlabModels();
            Nest.RefreshPartModels();

            // The processing state and the environment image are cleared last.
            processing = null;
            parent.Environment.Image = null;
        }

        /// <summary>
        /// Property change event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Nest_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // On every nest change the form's margins are passed back through the panel's setters,
            // which hand them to the form again.
            SlabMargin = new Measurement(parent.SlabMargin, Nest.JointSlab);
            PartMargin = new Measurement(parent.PartMargin, Nest.Joint);

            // The name compared is the string "GnomonInteraction", so only that change of the nest
            // re-checks the lock commands, whose locked state depends on it.
            if (e.PropertyName == nameof(GnomonInteraction))
            {
                {
                    togglePreviewLockCommand.RaiseCanExecuteChanged();
                    toggleNestLockCommand.RaiseCanExecuteChanged();

                    parent.RequestUpdateboardState();
                }
            }
        }

        private void OnCollisionChange(object sender, PropertyChangedEventArgs e)
        {
            // The sender is cast to NestViewModel and its CollisionState copied; CollisionFlag
            // raises notifications only when the level actually changes.
            CollisionFlag = (sender as NestViewModel).CollisionState;
        }

        /// <summary>
        /// Called when a property has changed, the files are no longer in sync
        /// </summary>
        /// <remarks>
        /// This method avoid triggering changes when the nest is being updated.
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Nest_PropertyChanged2(object sender, PropertyChangedEventArgs e)
        {
            // The body runs through InvokeIfRequired, and inUpdate is checked inside it, so a bulk
            // update can suppress both the error text and the save.
            this.InvokeIfRequired(() =>
            {
                if (inUpdate)
                {
                    return;
                }

                // The form's error text is replaced by the nest's string form before saving.
                parent.ErrorTextString = Nest.ToString();

                SaveMovementParameters();
            });
        }

        /// <summary>
        /// Save movement parameters to disk
        /// </summary>
        public void SaveMovementParameters()
        {
            // Offsets are collected only in the default part state. Other states save the
            // remaining settings without touching the offsets.
            if (PartLayoutState.Default == jointViewModel.PartState)
            {
                // Copies the nest's 2D transforms into LayoutOffsets in place, keeping the same
                // list instance that PreviewTransforms may hand out.
                LayoutOffsets.ListCopy(Nest.Transform2DModel);

                // A DataContext that is not a PreviewJointModel throws here, before anything is
                // saved.
                var jm = parent.cutLayout.DataContext as PreviewJointModel
                    ?? throw new Exception("Preview Nest is not found");

                if (jm.IsSnapped)
                {
                    // Persisted only when the preview joint is snapped, and as a new list, so
                    // later edits to LayoutOffsets do not reach the stored list until the next
                    // save.
                    movementSettings.PreviewOffsets = new List<TelneVex2.TransformData>(LayoutOffsets);
                }
            }

            movementSettings.InColorMatching = InColorMatching;

            movementSettingsManager.Save();
        }

        /// <summary>
        /// Gets the selected saw
        /// </summary>
        public SawParameters SelectedSaw
        {
            // Read from the nest, not from Saws[SelectedSawIndex], so it shows whatever the nest
            // last received.
            get => Nest.SawType;
        }

        public int SelectedSawIndex
        {
            get => selectedSaw;

            set
            {
                if (selectedSaw != value)
                {
                    // The index is stored before it is used. If Saws has one entry and 1 is
                    // assigned, the indexer throws and the field keeps 1.
                    selectedSaw = value;

                    Nest.SawType = Saws[selectedSaw];
                    // The index is saved in the appearance definition; options and appearance are
                    // refreshed before saving.
                    movementSettings.AppearDefinition.SawIndex = selectedSaw;

                    ((TelneVex2.JointViewModel)parent.cutLayout.DataContext).DefineOptions();
                    parent.ApplyAppearance(joint.AppearanceLayout);

                    movementSettingsManager.Save();

                    // Kerf and diameter are raised because both are read from the nest's saw,
                    // which just changed.
                    RaisePropertyChanged(nameof(SelectedSaw));
                    RaisePropertyChanged(nameof(SelectedSawIndex));
                    RaisePropertyChanged(nameof(SawKerf));
                    RaisePropertyChanged(nameof(SawDiameter));
                }

                // Runs on every assignment, equal values included, and opens the saw selector each
                // time.
                DefineSawCommand?.Execute(this);
            }
        }


        /// <summary>
        /// Set the saw type command
        /// </summary>
        public ICommand DefineSawCommand
        {
            // Each read builds a new dialog command through WPFFactory, so it is never cached and
            // DefineSaw gets a fresh one each call.
            get => new WPFFactory<IWin32Window, SawSelector, MovementPanelViewModel>()
                .Create(ObtaNor.TelneVex.Properties.Resources.DialogMovementSaw, () => parent, this, parent.logoEnvironment)
                .AddHandlerSubmit(() => selectedSaw = parent.Nest.SawType.Index)
                .AddHandlerCallback(
                    (parentRef, vm) =>
                    {
                        // The dialog is placed manually at the location computed from the owning
                        // form.
                        parentRef.StartPosition = FormStartPosition.Manual;
                        parentRef.Location = GetCenteredLocation(parent);
                    })
                .Setup().SubmitCommand;
        }

        /// <summary>
        /// Shows the saw selection
        /// </summary>
        public void DefineSaw()
        {
            DefineSawCommand?.Execute(this);
        }

        /// <summary>
        /// Centers a rectangle the size of the given form in the working area of the screen that
        /// holds the form. Half of the free space is taken with DivRem and the remainder dropped.
        /// For example, a 1920x1040 area at the origin with a 1000x601 form gives free space
        /// 920x439 and a point of (460, 219). A form larger than the area gives negative free
        /// space, and the point moves left of or above the area.
        /// </summary>
        private System.Drawing.Point GetCenteredLocation(System.Windows.Forms.Form form)
        {
            var screen = System.Windows.Forms.Screen.FromControl(parent);
            var screenWidth = screen.WorkingArea.Width;
            var screenHeight = screen.WorkingArea.Height;
            var freeWidth = screenWidth - form.Size.Width;
            var freeHeight = screenHeight - form.Size.Height;

            return new System.Drawing.Point(
                screen.WorkingArea.Left + Math.DivRem(freeWidth, 2, out int remainderX),
                screen.WorkingArea.Top + Math.DivRem(freeHeight, 2, out int remainderY));
        }

        public CollisionLevel CollisionFlag
        {
            get => collisionFlag;

            set
            {
                if (collisionFlag != value)
                {
                    // One change raises every derived collision flag, since they all read this
                    // value.
                    collisionFlag = value;

                    RaisePropertyChanged(nameof(CollisionFlag));
                    RaisePropertyChanged(nameof(CollisionSlabWarning));
                    RaisePropertyChanged(nameof(CollisionPartWarning));
                    RaisePropertyChanged(nameof(CollisionErrorKerf));
                    RaisePropertyChanged(nameof(CollisionErrorSaw));
                    RaisePropertyChanged(nameof(CollisionErrorUnusable));
                    RaisePropertyChanged(nameof(CollisionSlabError));
                }
            }
        }

        /// <summary>
        /// Gets whether the interference is a slab warning
        /// </summary>
        public bool CollisionSlabWarning => CollisionFlag == CollisionLevel.Slab;

        /// <summary>
        /// Gets whether the interference is a part warning
        /// </summary>
        public bool CollisionPartWarning => CollisionFlag == CollisionLevel.Part;

        /// <summary>
        /// Gets whether the interference is a kerf error
        /// </summary>
        public bool CollisionErrorKerf => CollisionFlag == CollisionLevel.Cut;

        /// <summary>
        /// Gets whether the interference is a saw error
        /// </summary>
        public bool CollisionErrorSaw => CollisionFlag == CollisionLevel.Length;

        /// <summary>
        /// Gets whether the interference is an unusable part preview
        /// </summary>
        public bool CollisionErrorUnusable => CollisionFlag >= CollisionLevel.Unusable;

        /// <summary>
        /// Gets whether an error (not warning or none) is in effect
        /// </summary>
        public bool CollisionSlabError => CollisionFlag >= CollisionLevel.Unusable;

        /// <summary>
        /// Clears every offset and rotation through the Orient* setters. Both X and Y are cleared,
        /// so the orientation swap does not change the result.
        /// </summary>
        public void ResetOrientation()
        {
            OrientOffsetX = Nest.Joint.unitType;
            OrientOffsetY = Nest.Joint.unitType;
            OrientOffsetZ = Nest.Joint.unitType;
            OrientRotateX = DegreeZero;
            OrientRotateY = DegreeZero;
            OrientRotateZ = DegreeZero;
        }

        /// <summary>
        /// Only the disposing path removes the handlers; passing false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            // Both handlers added in the constructor are removed, so the nest no longer updates
            // this panel's margins, lock commands or collision state.
            Nest.PropertyChanged -= Nest_PropertyChanged;
            Nest.PropertyChanged -= OnCollisionChange;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Has three named values; the constructor's default case leaves 0, which names none of
        /// them.
        /// </summary>
        private enum Suggestions : int
        {
            Waterfall = 2,
            Buildup = 3,
            Cap = 4,
        }
    }
}
