/*
 * Brings a database up to date in a fixed order. UpgradeDatabase first fills the list of SQL
 * scripts embedded in this assembly, then runs each schema step through RunScript, then calls the
 * data-moving delegates the caller places on the parameters, and last records the current database
 * version. The parameters' BContinue flag is shared by every step: once it is false, each later
 * step does nothing, so the first failure stops the rest. Status lines are collected in one static
 * log that GetSqlStatusLog returns. UpdateMinorVersion and FixPosition run the whole upgrade
 * before writing their own configuration rows.
 */
using PelleVio;
using ServiceContracts;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Text;

namespace ServiceContracts
{
    /// <summary>
    /// Every member is static, so the log, progress count and script list are shared by all
    /// upgrades in the process; nothing shown here resets them between runs.
    /// </summary>
    public static class GallevanDBUpgrade
    {
        /// <summary>
        /// Moves the slab hierarchy to the current layout; false when it fails.
        /// </summary>
        public delegate bool UpgradeHierarchy();

        static readonly List<string> VIEWLIST_FOR_PARTIAL_PIXEL_UPDATE = new List<string>()
        {
            "InventoryID", "SSDescription", "Type", "AuthenticDigitalSlab", "SlabID", "ParentSlabUID", "Template", "CreationDate", "Origin", "Brand", "PixelScale", "Version", "CalibrationUID", "PartialResolutionPixelScale"
        };
        /// <summary>
        /// Holds the 14 names of the list above plus five more: Status, Length$Actual,
        /// Width$Actual, Thickness$Nominal and Area$Usable, for 19 in all.
        /// </summary>
        static readonly List<string> VIEWLIST_FOR_PIXEL_ONLY_UPDATE = new List<string>()
        {
            "InventoryID", "SSDescription", "Type", "Status", "Length$Actual", "Width$Actual", "Thickness$Nominal", "Area$Usable", "AuthenticDigitalSlab", "SlabID", "ParentSlabUID", "Template", "CreationDate", "Origin", "Brand", "PixelScale", "Version", "CalibrationUID", "PartialResolutionPixelScale"
        };
        /// <summary>
        /// May be null; SetUpgradeStatus checks for that, and the data-moving delegates are handed
        /// it unchanged.
        /// </summary>
        static MessageForm messageForm;
        static int sqlStateT = 0;
        /// <summary>
        /// Goes up once for each RunScript call that gets past the BContinue check, including a
        /// call that then finds its script missing.
        /// </summary>
        static int upgradeProgress = 0;
        /// <summary>
        /// Holds every status line added since the process started, one per line.
        /// </summary>
        static StringBuilder resultString = new StringBuilder();
        /// <summary>
        /// In milliseconds; RunScript divides it by 1000 for SqlCommand's timeout in seconds, so
        /// 30000 gives 30 s, and anything under 1000, 0 included, gives 0, which SqlCommand reads
        /// as no time limit.
        /// </summary>
        static int msTimeout = 0;
        /// <summary>
        /// A step's resource name is this prefix, the step name and ".sql", e.g.
        /// "ServiceContracts.Scripts.AddSynchTable.sql".
        /// </summary>
        const string ScriptResourceBase = "ServiceContracts.Scripts.";
        /// <summary>
        /// Filled by CompileListFromScripts; RunScript only runs a step whose resource name is in
        /// it.
        /// </summary>
        static List<string> scripts = new List<string>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CasefreeSubstitute(string input, int start, int length) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CaseInsensitiveReplace(string source, string search) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopulateSlabtributeView(
        GallevanDBDataContext ctx,
        IQueryable<GallevanDBUpgrade.connectionViewDescriptor> deleteQuery,
        string view,
        List<string> columns = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PopulateSlabtributeViewVisibility(string connectionString)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PopulateSlabtributeViewVisibility(string connectionString, string view)
        {
        }

        /// <summary>
        /// Returns all lines logged so far, from this upgrade and from any earlier one in the same
        /// process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSqlStatusLog() => resultString.ToString();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetUpgradeStatus(string status)
        {
            // Kept for the status log and shown on the upgrade's message form, when there is one.
            resultString.AppendLine(status);
            if (messageForm != null)
            {
                messageForm.Text = status;
            }
        }

        /// <summary>
        /// Runs the full upgrade first and stops with false if it fails. It then marks the
        /// up-one-level entry true, but only when the down-level entry exists, and sets the minor
        /// version and clears the upgrading flag. It returns true only when each of those last two
        /// calls returns exactly one row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateMinorVersion(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            if (!GallevanDBUpgrade.UpgradeDatabase(upgradeParameters))
                return false;
            try
            {
                GallevanDBDataContext gallevanDbDataContext = new GallevanDBDataContext(upgradeParameters.GetConnectionString());
                IEnumerable<string> setResult;
                // Any() reads the result; the up-one-level call below runs only when at least one
                // row comes back.
                if (gallevanDbDataContext.ExecuteQuery<NWAppConfigGetResult>("{0} '{1}'", Constants.kNWDDBAppConfigGetName, Constants.kDownLevelVersion).Any<NWAppConfigGetResult>())
                {
                    setResult = gallevanDbDataContext.ExecuteQuery<string>("{0} {1}, '{2}'", Constants.kFENDETOAppConfigSetName, Constants.kUpOneLevelVersion, bool.TrueString);
                    // This count is not checked; only the two counts after it decide the result.
                    int upOneLevelRows = setResult.ToList<string>().Count;
                }
                setResult = gallevanDbDataContext.ExecuteQuery<string>("{0} {1}, '{2}'", Constants.kFENDETOAppConfigSetName, Constants.kModelMinorVersion, Constants.kModelMinorVersionValue);
                int minorVersionRows = setResult.ToList<string>().Count;
                IEnumerable<string> upgradingResult = gallevanDbDataContext.ExecuteQuery<string>("{0} {1}, '{2}'", Constants.kFENDETOAppConfigSetName, Constants.kModelMinorVersionUpgrading, bool.FalseString);
                int upgradingRows = upgradingResult.ToList<string>().Count;
                // For example, 1 and 1 give true, while 1 and 0 give false, even though the minor
                // version may already be written.
                return minorVersionRows == 1 && upgradingRows == 1;
            }
            catch (Exception ex)
            {
                // Any exception from these calls is written to the console and becomes false;
                // nothing is added to the status log.
                Console.WriteLine("Minor version update DID NOT WORK:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Replaces the script list with every manifest resource name that starts with the prefix.
        /// It has to run before the first RunScript, or every step would count as missing and the
        /// upgrade would stop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CompileListFromScripts(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            // The upgrade's scripts are embedded in this assembly as ServiceContracts.Scripts.<step>.sql.
            scripts = typeof(GallevanDBUpgrade).Assembly.GetManifestResourceNames().Where(name => name.StartsWith(ScriptResourceBase)).ToList();
            SetUpgradeStatus(scripts.Count + " upgrade scripts in this build.");
        }

        /// <summary>
        /// Runs a step's script, as one batch, on the upgrade's connection. A step whose script is
        /// not embedded stops the upgrade: the database cannot be brought up to date without it.
        /// </summary>
        private static void RunScript(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters, string step)
        {
            // Once an earlier step has stopped the upgrade, each later step returns here without
            // running or logging anything.
            if (!upgradeParameters.BContinue)
                return;
            upgradeProgress++;
            string resource = ScriptResourceBase + step + ".sql";
            // A missing script sets BContinue to false, so no later step or delegate runs and
            // UpgradeDatabase returns false.
            if (!scripts.Contains(resource))
            {
                SetUpgradeStatus(step + ": its script is not in this build.");
                upgradeParameters.BContinue = false;
                return;
            }
            string script;
            using (StreamReader reader = new StreamReader(typeof(GallevanDBUpgrade).Assembly.GetManifestResourceStream(resource)))
            {
                script = reader.ReadToEnd();
            }
            // A null, empty or whitespace-only script runs nothing but is still logged as done.
            if (IsScriptApplicable(script))
            {
                // The whole script goes to the server as one command, so it cannot use GO
                // separators. SqlCommand needs SqlConInstance to be open. An SQL error is not
                // caught here; it ends in UpgradeDatabase's catch.
                new SqlCommand(script, upgradeParameters.SqlConInstance) { CommandTimeout = msTimeout / 1000 }.ExecuteNonQuery();
            }
            SetUpgradeStatus(step + ": done.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddSynchTable(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            // Each of these wrappers passes its own method name through nameof, so the embedded
            // script must have exactly that name, AddTSQLBasedUtilites spelling included, and
            // renaming a method also changes which resource it needs.
            RunScript(upgradeParameters, nameof(AddSynchTable));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddTSQLBasedUtilites(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddTSQLBasedUtilites));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddExceptionReportingABI(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddExceptionReportingABI));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddConnectivityABI(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddConnectivityABI));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddTransactionListing(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddTransactionListing));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddDatabaseDescriptors(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddDatabaseDescriptors));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddRolesAndSupport(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddRolesAndSupport));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExecuteAtomicOperations(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(ExecuteAtomicOperations));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddSlabtributeViewHelpers(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddSlabtributeViewHelpers));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddExistentialConstraints(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddExistentialConstraints));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddDataChangeEvents(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddDataChangeEvents));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddDescriptorCaching(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            RunScript(upgradeParameters, nameof(AddDescriptorCaching));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsProductionUpgradeKit(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CanFixPixelScale(string viewName) => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetBaseView(string viewName) => null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FixForLibrary(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
        }

        /// <summary>
        /// With noBackup false it runs the full upgrade first and gives up with false if that
        /// fails; with noBackup true it goes straight to the delete.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FixPosition(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters, bool noBackup = false)
        {
            if (!noBackup && !GallevanDBUpgrade.UpgradeDatabase(upgradeParameters))
                return false;
            // Removes every NWAppConfig row whose Name starts with the filter key base. Under
            // LIKE, an underscore or percent sign in the key base also acts as a wildcard. It
            // returns true however many rows match, none included; an exception here reaches the
            // caller.
            new GallevanDBDataContext(upgradeParameters.GetConnectionString()).ExecuteCommand("DELETE FROM NWAppConfig WHERE Name LIKE '" + Constants.kFENDETOSlabtributeFilterKeyBase + "%'");
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FixSlabtributeChecksumString(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters, bool verbose)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpgradeDatabase(GallevanDBDataContext.DBSetupAndUpgradeParameters upgradeParameters)
        {
            // The schema steps run in order, then the data moves the program hands over; the first
            // failure stops the rest and is kept in the status log.
            try
            {
                // ConnectionDatabase is used only for this status line.
                SetUpgradeStatus("Upgrading " + upgradeParameters.ConnectionDatabase + "...");
                // Must come before the steps, because RunScript checks each step against the list
                // filled here.
                CompileListFromScripts(upgradeParameters);
                AddSynchTable(upgradeParameters);
                AddTSQLBasedUtilites(upgradeParameters);
                AddExceptionReportingABI(upgradeParameters);
                AddConnectivityABI(upgradeParameters);
                AddTransactionListing(upgradeParameters);
                AddDatabaseDescriptors(upgradeParameters);
                AddRolesAndSupport(upgradeParameters);
                ExecuteAtomicOperations(upgradeParameters);
                AddSlabtributeViewHelpers(upgradeParameters);
                AddExistentialConstraints(upgradeParameters);
                AddDataChangeEvents(upgradeParameters);
                AddDescriptorCaching(upgradeParameters);
                // These five delegates run in this order. A null one is skipped, and one that
                // leaves BContinue false keeps the ones after it from running.
                foreach (Action<MessageForm> move in new[] { upgradeParameters.UpgradeQuickSlabToTemplates, upgradeParameters.UpgradeLayoutsToDatabase, upgradeParameters.UpgradeToCompressed, upgradeParameters.UpgradeDatabaseCalibrations, upgradeParameters.Fix57SlabtributeDefinitions })
                {
                    if (upgradeParameters.BContinue)
                        move?.Invoke(messageForm);
                }
                // Unlike the delegates above, this one also gets the upgrade's open SQL
                // connection.
                if (upgradeParameters.BContinue)
                    upgradeParameters.UpgradeSlabNominalArea?.Invoke(messageForm, upgradeParameters.SqlConInstance);
                // A null UpgradeHierarchy counts as nothing to move; a false return stops the
                // upgrade and is logged.
                if (upgradeParameters.BContinue && upgradeParameters.UpgradeHierarchy != null && !upgradeParameters.UpgradeHierarchy())
                {
                    SetUpgradeStatus("The slab hierarchy could not be moved.");
                    upgradeParameters.BContinue = false;
                }
                if (upgradeParameters.BContinue)
                {
                    // The version is written only when no step or delegate stopped the upgrade, so
                    // a failed run leaves the old version recorded.
                    GallevanDBDataContext.SetDBVersion(upgradeParameters.ConnectionString, GallevanDBDataContext.CurrentDBVersion);
                    SetUpgradeStatus("The database is up to date.");
                }
                return upgradeParameters.BContinue;
            }
            catch (Exception ex)
            {
                // Catches an exception from any step, a script's SQL error included. The error is
                // written to the status log and to the Logger, and BContinue is left as it was.
                SetUpgradeStatus("The upgrade failed: " + ex.Message);
                Logger.Log(ex, "UpgradeDatabase", LogEntryType.Error, false, null);
                return false;
            }
        }

        /// <summary>
        /// Only null, empty or whitespace-only text counts as not applicable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsScriptApplicable(string script) => !string.IsNullOrWhiteSpace(script);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReleaseConnection(SqlConnection connection)
        {
            // Both calls use the null-conditional operator, so a null connection is ignored; Close
            // runs before Dispose.
            connection?.Close();
            connection?.Dispose();
        }

        /// <summary>
        /// The element type of the query that PopulateSlabtributeView takes.
        /// </summary>
        private struct connectionViewDescriptor
        {
            public Guid uid;
            public int id;
            public string viewName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public connectionViewDescriptor(Guid uid, int id, string viewName) : this()
            {
                this.uid = uid;
                this.id = id;
                this.viewName = viewName;
            }
        }

        /// <summary>
        /// Its three properties have private setters, so their values come only from code inside
        /// the struct, such as its constructor.
        /// </summary>
        private struct connectionLoginDescriptor
        {
            private string user;
            private string name;
            private string login;

            public string User
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return user;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set
                {
                    user = value;
                }
            }

            public string Name
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return name;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set
                {
                    name = value;
                }
            }

            public string Login
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return login;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                private set
                {
                    login = value;
                }
            }

            /// <summary>
            /// The ": this()" zeroes all fields first. C# needs that before a struct constructor
            /// can assign through its own properties, as this one does.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public connectionLoginDescriptor(string user, string name, string login) : this()
            {
                User = user;
                Name = name;
                Login = login;
            }
        }
    }
}
