/*
 * Backs a screen for choosing a SQL Server instance and database. The server list starts with this
 * machine's instances and can be rebuilt with servers announced on the network. Setting
 * CurrentServer clears Status and calls TestForServer, which lists the user databases through
 * master. It then records in ConnectionInfo whether the server can be reached, stores any failure
 * in ConnectionError (reported through INotifyDataErrorInfo) and updates Status. The isTesting
 * flag keeps one test from starting inside another.
 */
using static GarviZo.Measurement;
using Prism.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;


namespace GarteLio.GallevanDatabase
{
    public class DatabaseConnectModel : BindableBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// An empty instance name stands for the default instance, reached by the machine name
        /// alone.
        /// </summary>
        readonly private string[] instanceNames;
        private string machineName;
        private readonly ConnectionParameters connectionInfo;
        private readonly List<string> servers;
        /// <summary>
        /// Set at the start of each test so the status text names the server that was tried.
        /// </summary>
        private string lastTestedServer;
        private string status;
        private readonly List<string> databases;
        private bool isTesting;
        private string connectionError;
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Starts with this machine's usual SQL Server instances (the default one and SQLEXPRESS) as
        /// the servers offered.
        /// </summary>
        public DatabaseConnectModel()
        {
            instanceNames = new[] { "", "SQLEXPRESS" };
            machineName = Environment.MachineName;
            connectionInfo = new ConnectionParameters();
            servers = new List<string>();
            databases = new List<string>();
            EnsureModelHasServerInstancesListNoClear();
        }

        public ConnectionParameters ConnectionInfo
        {
            get { return connectionInfo; }
            private set { }
        }

        public string Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }

        public List<string> Servers => servers;

        /// <summary>
        /// Reads the flag TestForServer sets after each attempt.
        /// </summary>
        public bool ServerConnected => ConnectionInfo.NotConnectable == false;

        public string CurrentServer
        {
            get => ConnectionInfo.ServerName;
            set
            {
                // The test runs synchronously, so this setter returns only after the connection
                // attempt ends.
                ConnectionInfo.ServerName = value;
                Status = "";
                TestForServer();
            }
        }

        public string CurrentDatabase
        {
            get => ConnectionInfo.DatabaseName;
            set
            {
                ConnectionInfo.DatabaseName = value;
                // The value lives in ConnectionInfo rather than a backing field, so the change
                // must be raised by hand.
                RaisePropertyChanged(() => CurrentDatabase);
            }
        }

        public List<string> Databases => databases;

        public string ConnectionError
        {
            get => connectionError;
            set => SetProperty(ref connectionError, value);
        }

        /// <summary>
        /// The connection error is the one error, reported for ConnectionError (and for the whole
        /// model, when no property is named).
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // With an error present, GetErrors(null), GetErrors("") and
            // GetErrors("ConnectionError") each return a one-element array; any other name, or no
            // error, gives null.
            return HasErrors && (string.IsNullOrEmpty(propertyName) || propertyName == nameof(ConnectionError)) ? new[] { ConnectionError } : null;
        }

        /// <summary>
        /// A whitespace-only message counts as no error.
        /// </summary>
        public bool HasErrors => !String.IsNullOrWhiteSpace(ConnectionError);

        /// <summary>
        /// Lists the servers afresh: this machine's instances and those the network announces.
        /// </summary>
        public void BuildInstanceList()
        {
            // Re-adding the local instances right after the clear keeps them at the head of the
            // list.
            servers.Clear();
            EnsureModelHasServerInstancesListNoClear();
            try
            {
                System.Data.DataTable sources = System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();
                foreach (System.Data.DataRow row in sources.Rows)
                {
                    string instance = row["InstanceName"] as string;
                    // A row with ServerName SRV and InstanceName SQLEXPRESS becomes
                    // SRV\SQLEXPRESS; an empty instance gives SRV alone.
                    string server = row["ServerName"] + (string.IsNullOrEmpty(instance) ? "" : "\\" + instance);
                    // List<string>.Contains compares ordinally, so names differing only in case
                    // are both kept.
                    if (!servers.Contains(server))
                        servers.Add(server);
                }
            }
            catch (Exception ex) when (ex is NotImplementedException || ex is NotSupportedException || ex is InvalidOperationException)
            {
                // No server browsing here: the machine's own instances stay the list.
            }
            RaisePropertyChanged(nameof(Servers));
        }

        private void EnsureModelHasServerInstancesListNoClear()
        {
            foreach (string instance in instanceNames)
            {
                // Builds the machine name for the default instance or machine\SQLEXPRESS for the
                // named one.
                string server = string.IsNullOrEmpty(instance) ? machineName : machineName + "\\" + instance;
                if (!servers.Contains(server))
                    servers.Add(server);
            }
        }

        /// <summary>
        /// Tries the current server; a server that answers lists its databases, one that does not
        /// gives the connection error.
        /// </summary>
        public void TestForServer()
        {
            // A call made while a test runs, such as one from a handler of a notification raised
            // during it, returns at once without testing.
            if (isTesting)
                return;
            isTesting = true;
            lastTestedServer = CurrentServer;
            try
            {
                // Reaching the next line means the server answered, so the unreachable flag and
                // the error are cleared.
                RefreshDatabaseList();
                ConnectionInfo.NotConnectable = false;
                ConnectionError = null;
            }
            catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException || ex is ArgumentException)
            {
                ConnectionInfo.NotConnectable = true;
                ConnectionError = ex.Message;
                // Clearing keeps the previous server's databases from being offered for this one.
                databases.Clear();
                RaisePropertyChanged(nameof(Databases));
            }
            finally
            {
                isTesting = false;
            }
            // Runs after both a success and a handled failure.
            UpdateConnectionStatus();
        }

        private void RefreshDatabaseList()
        {
            SqlConnectionStringBuilder builder = ConnectionInfo.Connection;
            // master exists on every server, so the listing works before any database has been
            // chosen.
            builder.InitialCatalog = "master";
            builder.IntegratedSecurity = ConnectionInfo.UseIntegratedSecurity;
            // The connect timeout is in seconds, which bounds how long an unreachable server holds
            // up the test.
            builder.ConnectTimeout = 5;
            // Cleared before connecting, so a failure while opening or reading leaves no partial
            // list.
            databases.Clear();
            using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
            using (SqlCommand command = new SqlCommand("SELECT name FROM sys.databases WHERE database_id > 4 ORDER BY name", connection))
            {
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        databases.Add(reader.GetString(0));
                }
            }
            RaisePropertyChanged(nameof(Databases));
        }

        private void UpdateConnectionStatus()
        {
            Status = ServerConnected ? "Connected to " + lastTestedServer : "Cannot connect to " + lastTestedServer;
            RaisePropertyChanged(nameof(ServerConnected));
            // ErrorsChanged is raised after every test, whether or not the message changed.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(ConnectionError)));
        }
    }
}
