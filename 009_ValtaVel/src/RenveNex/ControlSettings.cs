/*
 * Reads and writes control settings through EncryptionServicesPreferences, always under the
 * "controls" node. Get and Set return the service's success flag, and Save stores the whole
 * settings dictionary at that node.
 */
using PelleVio;

namespace RenveNex
{
    public static class ControlSettings
    {
        private static SerializableDictionary<string, object> settings;
        private static void convertOldSettings()
        {
            // see if there are old settings
        }
        public static void Save()
        {
            EncryptionServicesPreferences.SetPreferenceAtNode<SerializableDictionary<string, object>>(settings, "controls");
        }

        public static bool GetControlProperty<T>(string property, out T value)
        {
            return EncryptionServicesPreferences.GetPreferenceAtNode<T>(property, "controls", out value);
        }

        public static bool SetControlProperty<T>(string property, T value)
        {
            // The service takes the value first, then the property name.
            return EncryptionServicesPreferences.SetPreferenceAtNode<T>(value, property, "controls");
        }
    }
}
