using System.Collections.Generic;
using System.Linq;
using GarviZo;

namespace GarteLio
{
    using System.Collections.Generic;
    using System.Linq;

    using ServiceContracts;

    using Xceed.Zip;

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
        }

        /// <summary>
        /// Saves all settings.
        /// </summary>
        public static void 
        Save ()
        {
        }

        /// <summary>
        /// Gets the current connection parameters.
        /// </summary>
        public static GallevanDBDataContext.ConnectionParameters CurrentConnection
        {
            get
            {
                return default(GallevanDBDataContext.ConnectionParameters);
            }

            set
            {
            }
        }

        /// <summary>
        /// Sets a single connection and stores it as the only entry in the list of saved connections.
        /// </summary>
        /// <param name="connectionXMLPath">Path to the file to load the connection parameters from.</param>
        public static void 
        SetSingleConnection(string connectionXMLPath)
        {
        }

        /// <summary>
        /// Sets a single connection and stores it as the only entry in the list of saved connections.
        /// </summary>
        /// <param name="connection">The connection parameters.</param>
        public static void 
        SetSingleConnection(GallevanDBDataContext.ConnectionParameters connection)
        {
        }

        /// <summary>
        /// Sets the login for the specified connection.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password. Can be empty.</param>
        public static bool 
        SetLogin(string username, string password)
        {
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
        		return default(List<GallevanDBDataContext.ConnectionParameters>);
        	}

            set
            {
            }
        }

        /// <summary>
        /// Tolerance multiplier for picking stuff.
        /// </summary>
        public static double PickToleranceMultiplier
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// The current pick tolerance.
        /// </summary>
        public static double CurrentPickTolerance
        { 
        	get
        	{
        		return 0;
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
