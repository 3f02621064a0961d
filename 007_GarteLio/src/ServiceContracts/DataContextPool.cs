/*
 * Keeps a shared static list of saved connection parameters that can be found by connection
 * string, and builds data contexts from connection strings. A private PooledConnection pairs
 * parameters with a last-used time and gives out a new context on each request.
 * ClosePooledConnections disposes every pooled entry and then empties the list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ServiceContracts.Properties;
using WpfWindow = System.Windows.Window;
using ConnectionParameters = ServiceContracts.GallevanDBDataContext.ConnectionParameters;

namespace ServiceContracts
{
    internal static class DataContextPool
    {
        static List<PooledConnection> _Connections = new List<PooledConnection>();

        static List<ConnectionParameters> _SavedConnections = new List<ConnectionParameters>();

        public static List<ConnectionParameters> SavedConnections
        {
            get { return _SavedConnections; }
            // Replaces the whole list, so code still holding the old list no longer sees later
            // changes.
            set { _SavedConnections = value; }
        }

        public static ConnectionParameters FindSavedConnection(string connectionString)
        {
            // String == is an exact, case-sensitive comparison, so connection strings that differ
            // only in key order or spacing will not match; the first match wins and null means
            // none.
            ConnectionParameters parameters = SavedConnections.FirstOrDefault(savedConnection => savedConnection.ConnectionString == connectionString);
            if (parameters != null)
            {
                return parameters;
            }
            else
            {
                return null;
            }
        }

        public static GallevanDBDataContext Create(string connectionString)
        {
            // Each call returns a new context that the caller must dispose.
            return new GallevanDBDataContext(connectionString);
        }

        public static void ClosePooledConnections()
        {
            // Disposing before Clear ensures no entry leaves the list undisposed.
            _Connections.ForEach(connection => connection.Dispose());
            _Connections.Clear();
        }

        private class PooledConnection : IDisposable
        {
            private DateTime _LastUsed;

            public ConnectionParameters Parameters { get; private set; }

            public DateTime LastUsed
            {
                get { return _LastUsed; }
                private set { _LastUsed = value; }
            }

            public PooledConnection(ConnectionParameters parameters)
            {
                Parameters = parameters;
                LastUsed = DateTime.Now;
            }

            public GallevanDBDataContext GetDataContext()
            {
                LastUsed = DateTime.Now;
                // The time is stamped before a new context is built, and the context is not
                // cached.
                return new GallevanDBDataContext(Parameters.ConnectionString);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            protected virtual void Dispose(bool disposing)
            {
            }
        }
    }
}
