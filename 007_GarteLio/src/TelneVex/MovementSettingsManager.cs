using GarteLio;
using System.ComponentModel;
using ServiceContracts;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace TelneVex
{
    /// <summary>
    /// Handles persistence of movement settings (saw parameters, layout offsets, and preview transforms) via UserDataStorage.
    /// </summary>
    public class MovementSettingsManager
    {
        private readonly UserDataStorage _storage;

        /// <summary>
        /// The user datum the settings are kept in.
        /// </summary>
        private const string SettingsDatum = "TelneVexUserSettings";

        /// <summary>
        /// Initializes manager with User-scope storage (falls back to Company if User not found).
        /// </summary>
        public MovementSettingsManager(ServiceContracts.GallevanDBDataContext database, string username = null)
        {
            // Storage is bound to the given user for the life of the manager; the settings are
            // its TelneVex datum.
            _storage = new UserDataStorage(database, null, username);
        }

        /// <summary>
        /// Loads settings from storage.
        /// Searches User scope first, then Company scope.
        /// If none found or load fails, returns default instance and persists it.
        /// </summary>
        public MovementSettings LoadSettings()
        {
            MovementSettings settings = LoadFromStorage();

            // When nothing is stored or the stored data could not be read, defaults are created
            // and passed to SaveSettings.
            if (settings == null)
            {
                settings = MovementSettings.CreateDefault();
                SaveSettings(settings, true);
            }
            else
            {
                // LoadFromStorage has already validated; validating again does not change the
                // result.
                settings.Validate();
            }

            return settings;
        }

        /// <summary>
        /// Saves settings to storage with specified scope.
        /// </summary>
        /// <param name="settings">Settings to save</param>
        /// <param name="commitImmediately">Commit to database immediately</param>
        /// <returns>True if save succeeded</returns>
        public bool SaveSettings(MovementSettings settings, bool commitImmediately = true)
        {
            // Stored as JSON, as the settings' own attributes ask.
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(settings));
            return _storage.SetUserDataStream(SettingsDatum, new MemoryStream(data), false, commitImmediately);
        }

        private MovementSettings LoadFromStorage()
        {
            byte[] data = _storage.GetUserDataStream(SettingsDatum)?.ToArray();

            // A missing or zero-length blob counts as "nothing stored" and leads to defaults.
            if (data == null || data.Length == 0)
                return null;

            // Any deserialization failure is swallowed and returns null, so the caller falls back
            // to defaults.
            try
            {
                MovementSettings settings = JsonConvert.DeserializeObject<MovementSettings>(Encoding.UTF8.GetString(data));

                if (settings != null)
                {
                    settings.Validate();
                    return settings;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Gets the saws binding list for the control.
        /// </summary>
        public BindingList<SawParameters> GetSawsBindingList(MovementSettings settings)
        {
            return new BindingList<SawParameters>(settings.Saws ?? new System.Collections.Generic.List<SawParameters>());
        }

        /// <summary>
        /// Updates the settings' Saws list from a binding list.
        /// </summary>
        public void UpdateSawsFromBindingList(MovementSettings settings, BindingList<SawParameters> saws)
        {
            settings.Saws = saws.ToList();
            settings.Validate();
        }
    }
}
