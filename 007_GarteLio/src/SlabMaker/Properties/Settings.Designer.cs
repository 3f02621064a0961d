using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;

namespace SlabMaker.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.4.0.0")]
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("150")]
        [DebuggerNonUserCode]
        public int BrushSize
        {
            get
            {
                return (int)this["BrushSize"];
            }
            set
            {
                this["BrushSize"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int ZoomLevel
        {
            get
            {
                return (int)this["ZoomLevel"];
            }
            set
            {
                this["ZoomLevel"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string TraceGarbageTolerance
        {
            get
            {
                return (string)this["TraceGarbageTolerance"];
            }
            set
            {
                this["TraceGarbageTolerance"] = value;
            }
        }

        [DefaultSettingValue("Minimum trace bounding area (Length * Width of traced contour)")]
        [DebuggerNonUserCode]
        [UserScopedSetting]
        public string TraceGarbageToleranceToolTip
        {
            get
            {
                return (string)this["TraceGarbageToleranceToolTip"];
            }
            set
            {
                this["TraceGarbageToleranceToolTip"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("100")]
        public int TraceGarbageAreaTolerance
        {
            get
            {
                return (int)this["TraceGarbageAreaTolerance"];
            }
            set
            {
                this["TraceGarbageAreaTolerance"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DirectoryForJPG
        {
            get
            {
                return (string)this["DirectoryForJPG"];
            }
            set
            {
                this["DirectoryForJPG"] = value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("30")]
        [UserScopedSetting]
        public int BrushSizeSmall
        {
            get
            {
                return (int)this["BrushSizeSmall"];
            }
            set
            {
                this["BrushSizeSmall"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool rbtnLargeBrushChecked
        {
            get
            {
                return (bool)this["rbtnLargeBrushChecked"];
            }
            set
            {
                this["rbtnLargeBrushChecked"] = value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("135")]
        [UserScopedSetting]
        public int PaintOpacity
        {
            get
            {
                return (int)this["PaintOpacity"];
            }
            set
            {
                this["PaintOpacity"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShouldUpdateSettings
        {
            get
            {
                return (bool)this["ShouldUpdateSettings"];
            }
            set
            {
                this["ShouldUpdateSettings"] = value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool NonContiguousFill
        {
            get
            {
                return (bool)this["NonContiguousFill"];
            }
            set
            {
                this["NonContiguousFill"] = value;
            }
        }

        [DefaultSettingValue("True")]
        [DebuggerNonUserCode]
        [UserScopedSetting]
        public bool OptionalPropsVis
        {
            get
            {
                return (bool)this["OptionalPropsVis"];
            }
            set
            {
                this["OptionalPropsVis"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("50")]
        public int ReferenceTolerance
        {
            get
            {
                return (int)this["ReferenceTolerance"];
            }
            set
            {
                this["ReferenceTolerance"] = value;
            }
        }

        [DefaultSettingValue("55")]
        [DebuggerNonUserCode]
        [UserScopedSetting]
        public int PaintFillTolerance
        {
            get
            {
                return (int)this["PaintFillTolerance"];
            }
            set
            {
                this["PaintFillTolerance"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("1, 1")]
        public Point DialogInventoryIDLocation
        {
            get
            {
                return (Point)this["DialogInventoryIDLocation"];
            }
            set
            {
                this["DialogInventoryIDLocation"] = value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        [UserScopedSetting]
        public double BlankSlabWidth
        {
            get
            {
                return (double)this["BlankSlabWidth"];
            }
            set
            {
                this["BlankSlabWidth"] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        [DebuggerNonUserCode]
        public double BlankSlabHeight
        {
            get
            {
                return (double)this["BlankSlabHeight"];
            }
            set
            {
                this["BlankSlabHeight"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool AutoLoadProperties
        {
            get
            {
                return (bool)this["AutoLoadProperties"];
            }
            set
            {
                this["AutoLoadProperties"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("0 mm")]
        public string AdvancedExtractionTolerance
        {
            get
            {
                return (string)this["AdvancedExtractionTolerance"];
            }
            set
            {
                this["AdvancedExtractionTolerance"] = value;
            }
        }

        [DefaultSettingValue("False")]
        [DebuggerNonUserCode]
        [UserScopedSetting]
        public bool ToolModeErase
        {
            get
            {
                return (bool)this["ToolModeErase"];
            }
            set
            {
                this["ToolModeErase"] = value;
            }
        }

        [DefaultSettingValue("0 mm")]
        [DebuggerNonUserCode]
        [UserScopedSetting]
        public string BlankSlabLength
        {
            get
            {
                return (string)this["BlankSlabLength"];
            }
            set
            {
                this["BlankSlabLength"] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0 mm")]
        [DebuggerNonUserCode]
        public string BlnkSlabWidth
        {
            get
            {
                return (string)this["BlnkSlabWidth"];
            }
            set
            {
                this["BlnkSlabWidth"] = value;
            }
        }

        [DefaultSettingValue("0 mm")]
        [UserScopedSetting]
        [DebuggerNonUserCode]
        public string PixelScale
        {
            get
            {
                return (string)this["PixelScale"];
            }
            set
            {
                this["PixelScale"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SerializedCameras
        {
            get
            {
                return (string)this["SerializedCameras"];
            }
            set
            {
                this["SerializedCameras"] = value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public string LastSelectedCamera
        {
            get
            {
                return (string)this["LastSelectedCamera"];
            }
            set
            {
                this["LastSelectedCamera"] = value;
            }
        }

        [DefaultSettingValue("False")]
        [DebuggerNonUserCode]
        [UserScopedSetting]
        public bool KeepAllTraces
        {
            get
            {
                return (bool)this["KeepAllTraces"];
            }
            set
            {
                this["KeepAllTraces"] = value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public bool ManufacturingMode
        {
            get
            {
                return (bool)this["ManufacturingMode"];
            }
            set
            {
                this["ManufacturingMode"] = value;
            }
        }

        [DefaultSettingValue("0")]
        [DebuggerNonUserCode]
        [UserScopedSetting]
        public double HardwarePhotoTriggerDelay
        {
            get
            {
                return (double)this["HardwarePhotoTriggerDelay"];
            }
            set
            {
                this["HardwarePhotoTriggerDelay"] = value;
            }
        }

        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        [UserScopedSetting]
        public double HardwarePhotoTriggerReset
        {
            get
            {
                return (double)this["HardwarePhotoTriggerReset"];
            }
            set
            {
                this["HardwarePhotoTriggerReset"] = value;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool RotatedTable
        {
            get
            {
                return (bool)this["RotatedTable"];
            }
            set
            {
                this["RotatedTable"] = value;
            }
        }

        [DefaultSettingValue("")]
        [UserScopedSetting]
        [DebuggerNonUserCode]
        public string QueueDirectory
        {
            get
            {
                return (string)this["QueueDirectory"];
            }
            set
            {
                this["QueueDirectory"] = value;
            }
        }

        public Settings()
        {
            SettingChanging += SettingChangingEventHandler;
            SettingsSaving += SettingsSavingEventHandler;
        }

        private void SettingChangingEventHandler(object sender, SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, CancelEventArgs e)
        {
        }
    }
}
