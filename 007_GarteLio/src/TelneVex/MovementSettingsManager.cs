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

        private MovementSettings loaded;
        private string datum = SettingsDatum;
        private readonly System.Windows.Threading.Dispatcher dispatcher;

        /// <summary>
        /// The movement panel's manager: saves run on the given dispatcher's thread (the caller's
        /// when null).
        /// </summary>
        public MovementSettingsManager(ServiceContracts.GallevanDBDataContext database, System.Windows.Threading.Dispatcher dispatcher)
            : this(database)
        {
            this.dispatcher = dispatcher;
        }

        /// <summary>
        /// Loads the settings the movement panel works on for an appearance layout; Save writes
        /// them back. Layout 0 keeps the user's settings datum, any other its own (the datum's name
        /// and _layout).
        /// </summary>
        public MovementSettings Load(byte appearanceLayout)
        {
            datum = appearanceLayout == 0 ? SettingsDatum : SettingsDatum + "_" + appearanceLayout;
            loaded = LoadSettings();
            return loaded;
        }

        /// <summary>
        /// Saves the settings last loaded.
        /// </summary>
        public void Save()
        {
            if (loaded == null)
                return;
            if (dispatcher == null || dispatcher.CheckAccess())
                SaveSettings(loaded);
            else
                dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => SaveSettings(loaded)));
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
            return _storage.SetUserDataStream(datum, new MemoryStream(data), false, commitImmediately);
        }

        private MovementSettings LoadFromStorage()
        {
            byte[] data = _storage.GetUserDataStream(datum)?.ToArray();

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
