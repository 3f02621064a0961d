/*
 * Registers named database connections and runs slab, remnant and metric operations against them.
 * RegisterConnection encrypts the credentials, stores the connection in ConnectionManager under an
 * encrypted name and saves the set. Later calls pass that name back in. Database calls go through
 * the private Retry helpers, which build one GallevanDBDataContext and run the given delegate on
 * it. If ConnectionManager cannot load its stored connections, these helpers treat the name itself
 * as a raw connection string. Slab file and usable-area work is handed to
 * SlabOperationManager.Submit, and its result is returned.
 */
using TelbeRo;
using ServiceContracts;
using GarteLio;
using GarteLio.Slabtributes;
using Gallevan;
using System;
using System.Collections.Concurrent;
using System.Linq; 
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using Telerik.Windows.Controls;

namespace PrideTra
{
    /// <summary>
    /// The class is exposed to COM under a fixed class GUID, so COM clients reach it through that
    /// identifier.
    /// </summary>
    [ComVisible(true)]
    [Guid("2AE78A51-96F3-48A3-9C6E-B80D9CCAC194")]
    public sealed class DatabaseUtilities : IDatabaseUtilities, IDisposable
    {
        /// <summary>
        /// One Security instance per object encrypts the connection name and every stored
        /// credential.
        /// </summary>
        private FENDETOSecurity.Security security = new FENDETOSecurity.Security();
        private bool disposed = false;

        /// <summary>
        /// Expects eight '~'-separated fields in the order server, catalog, attached file,
        /// username, password, slab data directory, data-dir username, data-dir password. For
        /// example "srv~db~f~u~p~d~du~dp" registers that connection. Fields past the eighth are
        /// ignored, and fewer than eight returns null.
        /// </summary>
        public string RegisterConnection(string connectionInfo)
        {
            var splitted = connectionInfo.Split('~');
            if (splitted.Length >= 8)
            {
                return RegisterConnection(splitted[0], splitted[1], splitted[2], splitted[3], splitted[4], splitted[5], splitted[6], splitted[7]);
            }
            return null;
        }

        public string RegisterConnection(string server, string catalog, string attachedFile, string username, string password, string slabDataDir, string dataDirUsername, string dataDirPassword)
        {
            // The name is the encrypted concatenation of server, catalog and username. Registering
            // the same three again produces the same key and replaces the stored connection.
            string connectionName = security.Encrypt(server + catalog + username);
            ServiceContracts.Connection connection = new ServiceContracts.Connection
            {
                Server = server,
                Catalog = catalog,
                AttachedFile = attachedFile,
                LoginEle = security.Encrypt(username),
                PasswordEle = security.Encrypt(password),
                SlabDataDirectory = slabDataDir,
                DataDirLogin = security.Encrypt(dataDirUsername),
                DataDirPassword = security.Encrypt(dataDirPassword),
            };

            // A data context is built from the new connection string, and its connection is closed
            // before the connection is stored.
            GallevanDBDataContext database = new GallevanDBDataContext(connection.GetConnectionString());
            database.Connection.Close();

            ConnectionManager.Connections[connectionName] = connection;
            ConnectionManager.SaveConnections();

            return connectionName;
        }

        public bool ConnectionExists(string connectionName)
        {
            // Stored connections are loaded on first use, so a name saved in an earlier session is
            // found.
            if (ConnectionManager.Loaded == false)
            {
                ConnectionManager.LoadConnections();
            }

            return ConnectionManager.Connections.ContainsKey(connectionName);
        }

        public static void ResetCachedConnections()
        {
            ConnectionManager.ResetCachedConnections();
        }

        private static bool SqlOperationalExceptionToUnit(string connectionName, Func<GallevanDBDataContext, bool> task)
        {
            return Retry<SqlException>(connectionName, task);
        }

        private static float SqlOperationalExceptionToFunction(string connectionName, Func<GallevanDBDataContext, float> task)
        {
            return Retry<SqlException, float>(connectionName, task);
        }

        public static SqlConnection GetSqlConnection(string connectionName)
        {
            var usesConnectionString = false;
            // An unknown name triggers a load attempt. Only when loading fails is the name used
            // directly as a SQL connection string.
            if (!ConnectionManager.Connections.ContainsKey(connectionName))
            {
                if (!ConnectionManager.TryLoadConnections())
                {
                    usesConnectionString = true; 
                }
            }
            return new SqlConnection(usesConnectionString ? connectionName : ConnectionManager.Connections[connectionName].GetSqlConnectionString());
        }

        public bool BuildRemnants(string connectionName, Guid jobItemID, Guid slabID)
        {
            // True only when the database call returns 0.
            return SqlOperationalExceptionToUnit(connectionName, database => database.BuildRemnants(jobItemID, slabID) == 0);
        }

        public bool DestroyRemnants(string connectionName, string view, Guid slabID)
        {
            return SqlOperationalExceptionToUnit(connectionName, database => database.DestroyRemnants(view, slabID) == 0);
        }

        public Guid DefineRemnant(string connectionName, Guid slabID, float[] region)
        {
            return Retry<SqlException, Guid>(connectionName, (database) =>
            {
                // The call's ReturnValue is cast to Guid, so a non-Guid return value throws
                // InvalidCastException.
                return (Guid)database.DefineRemnant(slabID, region).ReturnValue;
            });
        }

        public void Shutdown()
        {
            ConnectionManager.SaveConnections();
        }

        public bool UpdatePresentation(string connectionName, Guid slabID)
        {
            // An empty slab ID returns true and leaves the database untouched.
            if (slabID != Guid.Empty)
            {
                var job = new Gallevan.Database.Job(connectionName);
                return job.UpdateSlabItem(slabID);
            }
            return true;
        }

        public bool ImportSlab(string connectionName, string slabFile)
        {
            // The extension check ignores case. Any other file name is never read; slab-file
            // generation runs for Guid.Empty instead.
            if (slabFile.EndsWith(".slab", StringComparison.OrdinalIgnoreCase))
            {
                return Gallevan.Database.Slab.Import(connectionName, slabFile);
            }
            return this.GenerateMissingSlabFiles(connectionName, Guid.Empty);
        }

        public bool GenerateMissingSlabFiles(string connectionName, Guid slabID)
        {
            return SlabOperationManager.Submit(() =>
            {
                // The name is looked up in ConnectionManager.Connections directly, so it must be a
                // registered connection name and not a raw connection string.
                var database = new GallevanDBDataContext(ConnectionManager.Connections[
                    connectionName].GetConnectionString());
                database.GenerateMissingSlabFiles(slabID);
                SlabOperationManager.CheckSlabFiles(connectionName, database);
                return true;
            });
        }

        public bool ExportSlab(string connectionName, Guid slabID, string propertyView, string slabFile)
        {
            return Gallevan.Database.Slab.Export(connectionName, slabID, propertyView, slabFile);
        }

        public bool PrintLabel(string connectionName, Guid slabID)
        {
            return Gallevan.Database.SlabOperations.PrintLabel(connectionName, slabID);
        }

        private string GetSetting(string connectionName, string variable)
        {
            return Retry<SqlException, string>(connectionName, (database) =>
            {
                // Returns the Value of the Settings row whose Variable matches, or null when there
                // is none. If more than one row matches, Single throws.
                var query = from x in database.Settings
                            where x.Variable == variable
                            select new { x.Value };
                if (query.Count() > 0)
                {
                    return query.Single().Value;
                }

                return null;
            });
        }
        public bool UpdateMetrics(string connectionName, Guid jobItemID)
        {
            return Gallevan.SlabOperationManager.Submit(() => Metrics.UpdateMetrics(connectionName, jobItemID));
        }

        public bool UpdateUsableArea(string connectionName, Guid slabID, bool alwaysUpdate = false)
        {
            return Gallevan.SlabOperationManager.Submit(new Action(() =>
            {
                var database = new GallevanDBDataContext(ConnectionManager.Connections[
                    connectionName].GetConnectionString());
                // Work runs only for a slab that exists in the Slabs table. Document access is
                // serialized on Globals.DocumentLock, and the NestSlab is disposed when the block
                // ends.
                if (database.Slabs.Any(_slab => _slab.SlabID == slabID))
                {
                    lock (Globals.DocumentLock)
                    {
                        NestSlab slab = DocumentManager.GetNestSlabInfo(connectionName, slabID);
                        using (slab)
                        {
                            // The threshold is the USABLEAREAMINIMUM setting divided by 100, so
                            // "25" gives 0.25. The setting must exist exactly once, or Single
                            // throws. UpdateUsableArea always runs for a non-null slab. The slab
                            // is saved when that call returns true or when alwaysUpdate is set.
                            if (slab != null && (slab.Slab.UpdateUsableArea(SqlOperationalExceptionToFunction(connectionName, (context => float.Parse(context.Settings.Single(_setting => _setting.Variable == "USABLEAREAMINIMUM")
                                .Value) / 100f))) || alwaysUpdate))
                            {
                                DocumentManager.SaveSlab(connectionName, ref slab);
                            }
                        }
                    }
                }
            }));
        }

        private static T Retry<TException, T>(string connectionName, Func<GallevanDBDataContext, T> task)
            where TException : Exception
        {
            T result = default;
            var usesConnectionString = false;
            // When stored connections cannot be loaded, connectionName is passed on as the
            // connection string itself.
            if(ConnectionManager.TryLoadConnections() == false)
            {
                usesConnectionString = true;
            }
            // The delegate runs once on a new data context, and its result is returned unchanged.
            result = task(new GallevanDBDataContext(usesConnectionString 
                ? connectionName : 
                ConnectionManager.Connections[connectionName].GetConnectionString()));
            return result;
        }

        private static bool Retry<TException>(string connectionName, Func<GallevanDBDataContext, bool> task)
            where TException : Exception
        {
            bool returnValue = true;
            var usesConnectionString = false;
            if (ConnectionManager.TryLoadConnections() == false)
            {
                usesConnectionString = true;
            }
            // Same connection choice as the generic overload, with the delegate's bool returned as
            // is.
            returnValue = task(new GallevanDBDataContext(usesConnectionString 
                ? connectionName 
                : ConnectionManager.Connections[connectionName].GetConnectionString()));
            return returnValue;
        }

        public void Dispose() // IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed // IDisposable
        {
            get
            {
                return disposed;
            }
        }

        /// <summary>
        /// This only sets the disposed flag, and a repeated call leaves it set.
        /// </summary>
        private void Dispose(bool disposing) // IDisposable
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
    }
}
