using System.Configuration;

namespace PelleVio
{
    /// <summary>
    /// Brings the last value a user setting was saved with back into memory.
    /// </summary>
    public static class LastUserSettingManager
    {
        /// <summary>
        /// Reads the stored value of the setting through its provider and keeps it as the
        /// setting's DefaultValue (the setting's default when nothing was stored).
        /// </summary>
        public static void MemoryFromDisk(ApplicationSettingsBase settings, SettingsProperty property)
        {
            SettingsPropertyCollection properties = new SettingsPropertyCollection();
            properties.Add(property);
            SettingsPropertyValue value = property.Provider.GetPropertyValues(settings.Context, properties)[property.Name];
            if (value != null)
            {
                property.DefaultValue = value.PropertyValue;
            }
        }
    }
}
