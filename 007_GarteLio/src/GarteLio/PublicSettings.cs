namespace GarteLio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    using ServiceContracts;

    /// <summary>
    /// All members are static, so every caller in the process shares one set of connection and pick
    /// settings.
    /// </summary>
    public static class PublicSettings
    {
        private static string zipLicenseKey;
        private static string fileSystemLicenseKey;

        /// <summary>
        /// This field is internal, so code elsewhere in the assembly can read it directly without
        /// going through PickToleranceMultiplier.
        /// </summary>
        internal static double pickToleranceMultiplier;

        private static double pickTolerance;

        private static List<GallevanDBDataContext.ConnectionParameters> savedConnections;

        private static int currentConnection = -1;

        /// <summary>
        /// Where Save writes the settings and where they are read from on first use.
        /// </summary>
        private static readonly string settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteLio", "PublicSettings.xml");

        /// <summary>
        /// Where the template images (one "kind.tif" each) are kept, beside the settings.
        /// </summary>
        public static string GetTemplatesDirectory()
        {
            return Path.Combine(Path.GetDirectoryName(settingsPath), "Templates");
        }

        /// <summary>
        /// The saved form of the settings.
        /// </summary>
        public class StoredSettings
        {
            public List<GallevanDBDataContext.ConnectionParameters> Connections = new List<GallevanDBDataContext.ConnectionParameters>();
            public int CurrentConnection = -1;
            public double PickTolerance;
            public double PickToleranceMultiplier = 1;
        }

        /// <summary>
        /// The runtime runs this once, before the first access to any member of this class. That
        /// means the Xceed Zip and FileSystem licensers get their keys before any settings code
        /// that depends on them. Keep the licenser assignments ahead of anything else added here.
        /// </summary>
        static PublicSettings()
        {
            string zipKey = "YOUR-XCEED-ZIP-LICENSE-KEY";
            Xceed.Zip.Licenser.LicenseKey = zipKey;
            // A copy of each key is also kept in a private field, so the class still holds the
            // value it gave to the licenser.
            zipLicenseKey = zipKey;
            string fileSystemKey = "YOUR-XCEED-FILESYSTEM-LICENSE-KEY";
            Xceed.FileSystem.Licenser.LicenseKey = fileSystemKey;
            fileSystemLicenseKey = fileSystemKey;

            StoredSettings stored = new StoredSettings();
            if (File.Exists(settingsPath))
            {
                using (FileStream stream = File.OpenRead(settingsPath))
                {
                    stored = (StoredSettings)new XmlSerializer(typeof(StoredSettings)).Deserialize(stream);
                }
            }
            savedConnections = stored.Connections;
            currentConnection = stored.CurrentConnection;
            pickTolerance = stored.PickTolerance;
            pickToleranceMultiplier = stored.PickToleranceMultiplier;
        }

        /// <summary>
        /// Saves all settings.
        /// </summary>
        public static void 
        Save ()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(settingsPath));
            using (FileStream stream = File.Create(settingsPath))
            {
                new XmlSerializer(typeof(StoredSettings)).Serialize(stream, new StoredSettings
                {
                    Connections = savedConnections,
                    CurrentConnection = currentConnection,
                    PickTolerance = pickTolerance,
                    PickToleranceMultiplier = pickToleranceMultiplier,
                });
            }
        }

        /// <summary>
        /// Gets the current connection parameters.
        /// </summary>
        public static GallevanDBDataContext.ConnectionParameters CurrentConnection
        {
            get
            {
                return currentConnection >= 0 && currentConnection < savedConnections.Count ? savedConnections[currentConnection] : null;
            }

            set
            {
                // A connection not saved yet is added to the saved ones.
                currentConnection = value == null ? -1 : savedConnections.IndexOf(value);
                if (value != null && currentConnection < 0)
                {
                    savedConnections.Add(value);
                    currentConnection = savedConnections.Count - 1;
                }
            }
        }

        /// <summary>
        /// Sets a single connection and stores it as the only entry in the list of saved connections.
        /// </summary>
        /// <param name="connectionXMLPath">Path to the file to load the connection parameters from.</param>
        public static void 
        SetSingleConnection(string connectionXMLPath)
        {
            using (FileStream stream = File.OpenRead(connectionXMLPath))
            {
                SetSingleConnection((GallevanDBDataContext.ConnectionParameters)new XmlSerializer(typeof(GallevanDBDataContext.ConnectionParameters)).Deserialize(stream));
            }
        }

        /// <summary>
        /// Sets a single connection and stores it as the only entry in the list of saved connections.
        /// </summary>
        /// <param name="connection">The connection parameters.</param>
        public static void 
        SetSingleConnection(GallevanDBDataContext.ConnectionParameters connection)
        {
            savedConnections = new List<GallevanDBDataContext.ConnectionParameters> { connection };
            currentConnection = 0;
        }

        /// <summary>
        /// Sets the login for the specified connection.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password. Can be empty.</param>
        public static bool 
        SetLogin(string username, string password)
        {
            GallevanDBDataContext.ConnectionParameters connection = CurrentConnection;
            if (connection == null)
                return false;
            connection.Username = username;
            connection.Password = password ?? string.Empty;
            return true;
        }
        
        /// <summary>
        /// The list is shared by everyone. Both SetSingleConnection overloads are documented to
        /// leave the connection they set as the only entry.
        /// </summary>
        public static List<GallevanDBDataContext.ConnectionParameters> SavedConnections 
        { 
        	get 
        	{ 
        		return savedConnections;
        	}

            set
            {
                savedConnections = value ?? new List<GallevanDBDataContext.ConnectionParameters>();
                if (currentConnection >= savedConnections.Count)
                    currentConnection = -1;
            }
        }

        /// <summary>
        /// Tolerance multiplier for picking stuff.
        /// </summary>
        public static double PickToleranceMultiplier
        {
            get
            {
                return pickToleranceMultiplier;
            }

            set
            {
                pickToleranceMultiplier = value;
            }
        }

        /// <summary>
        /// The current pick tolerance.
        /// </summary>
        public static double CurrentPickTolerance
        { 
        	get
        	{
        		return pickTolerance * pickToleranceMultiplier;
        	}
        }

        /// <summary>
        /// Private and sealed, so only PublicSettings can create it or use it to apply a
        /// connection.
        /// </summary>
        private sealed class ConnectionSetter
        {
            public ConnectionSetter()
            {
            }

            internal void SetConnection(GallevanDBDataContext.ConnectionParameters connection)
            {
            }
        }

        /// <summary>
        /// Its Matches(item) method returns a bool, which fits the shape of a List predicate when
        /// searching SavedConnections.
        /// </summary>
        private sealed class ConnectionMatcher
        {
            public ConnectionMatcher()
            {
            }

            internal bool Matches(GallevanDBDataContext.ConnectionParameters item)
            {
                return true;
            }
        }
    }
}
