using System;
using System.Configuration;

namespace Gallevan.Properties
{
    /// <summary>
    /// The user settings the preferences read and write.
    /// </summary>
    internal sealed partial class Settings
    {
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ConserveInvalidShapes
        {
            get { return (bool)this["ConserveInvalidShapes"]; }
            set { this["ConserveInvalidShapes"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("96")]
        public float DXFResolution
        {
            get { return (float)this["DXFResolution"]; }
            set { this["DXFResolution"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PreventOutOfBoundsMessages
        {
            get { return (bool)this["PreventOutOfBoundsMessages"]; }
            set { this["PreventOutOfBoundsMessages"] = value; }
        }

        /// <summary>
        /// The machine configuration the presets are linked with; none until one is chosen.
        /// </summary>
        [UserScopedSetting]
        public Guid? LinkedMachineConfigID
        {
            get { return (Guid?)this["LinkedMachineConfigID"]; }
            set { this["LinkedMachineConfigID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool GeologicIsNegative
        {
            get { return (bool)this["GeologicIsNegative"]; }
            set { this["GeologicIsNegative"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DXFThrowToleranceException
        {
            get { return (bool)this["DXFThrowToleranceException"]; }
            set { this["DXFThrowToleranceException"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PaintBrushClearsErrors
        {
            get { return (bool)this["PaintBrushClearsErrors"]; }
            set { this["PaintBrushClearsErrors"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool TryToRestoreOldState
        {
            get { return (bool)this["TryToRestoreOldState"]; }
            set { this["TryToRestoreOldState"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Keep")]
        public GarteLio.Systems.InvalidShapeContentsPolicy InvalidShapeContentsPolicy
        {
            get { return (GarteLio.Systems.InvalidShapeContentsPolicy)this["InvalidShapeContentsPolicy"]; }
            set { this["InvalidShapeContentsPolicy"] = value; }
        }

        /// <summary>
        /// Saves the settings for the next start of the program.
        /// </summary>
        public void SaveGlobalInstance()
        {
            this.Save();
        }
    }
}
