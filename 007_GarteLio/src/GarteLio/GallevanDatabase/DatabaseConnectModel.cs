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
        readonly private string[] instanceNames;
        private string machineName;
        private readonly ConnectionParameters connectionInfo;
        private readonly List<string> servers;
        private string lastTestedServer;
        private string status;
        private readonly List<string> databases;
        private bool isTesting;
        private string connectionError;
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public DatabaseConnectModel()
        {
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
        /// True only when NotConnectable is exactly false.
        /// </summary>
        public bool ServerConnected => ConnectionInfo.NotConnectable == false;

        /// <summary>
        /// The name is stored on ConnectionInfo. Status is cleared before the test runs so that any
        /// message set during the test is not wiped afterwards.
        /// </summary>
        public string CurrentServer
        {
            get => ConnectionInfo.ServerName;
            set
            {
                ConnectionInfo.ServerName = value;
                Status = "";
                TestForServer();
            }
        }

        /// <summary>
        /// There is no backing field here; the value lives on ConnectionInfo, so the change is
        /// raised by hand.
        /// </summary>
        public string CurrentDatabase
        {
            get => ConnectionInfo.DatabaseName;
            set
            {
                ConnectionInfo.DatabaseName = value;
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
        /// Returns null for every property, so binding gets no per-property error list; HasErrors
        /// alone signals a problem.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName) { return null; }

        /// <summary>
        /// True whenever ConnectionError holds non-whitespace text. Null, empty or blank counts as
        /// no error.
        /// </summary>
        public bool HasErrors => !String.IsNullOrWhiteSpace(ConnectionError);

        public void BuildInstanceList()
        {
        }

        private void EnsureModelHasServerInstancesListNoClear()
        {
        }

        public void TestForServer()
        {
        }

        private void RefreshDatabaseList()
        {
        }

        private void UpdateConnectionStatus()
        {
        }
    }
}
