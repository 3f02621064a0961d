/*
 * Holds one saved database and data-folder setup as public string fields that XML serialization
 * writes, while the properties marked XmlIgnore are computed views of those same fields. The
 * Connection builder turns server, catalog, credentials and an optional attached file into a SQL
 * connection string, which Use hands to GallevanDBDataContext.GetDataContext for one callback at a
 * time. Folder lookups go through a FileHelper built from the data-folder fields on first use and
 * then cached. The implicit conversion and one clone constructor move all ten fields to and from
 * the ServiceContracts form.
 */
using PelleVio;
using ServiceContracts;
using GarteLio.Calibration.Models;
using ObtaNor.GarteLio.Calibration.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GarteLio.GallevanDatabase
{
    public class ConnectionParameters
    {
        /// <summary>
        /// Every string field starts as "" rather than null; GetHashCode calls GetHashCode on each
        /// field and the builder's setters reject null, so these defaults keep both working on a
        /// fresh instance.
        /// </summary>
        public string connectionName = "";
        public string server = "";
        public string catalog = "";
        public string attachedFile = "";
        public string username = "";
        public string password = "";
        public string slabDataDir = "";
        public string dataDirUsername = "";
        public string dataDirPassword = "";
        public string lanCacheDir = "";

        /// <summary>
        /// Built on first use of the FileHelper property and kept; later changes to slabDataDir or
        /// the data-folder credentials do not reach it, while CreateFileHelper builds a fresh one
        /// each time.
        /// </summary>
        private FileHelper fileHelper;
        private IFileCache lanCache;

        /// <summary>
        /// The server and database under the names the connect window binds to.
        /// </summary>
        [XmlIgnore]
        public string ServerName { get => server; set => server = value; }

        /// <summary>
        /// A second name for catalog, so setting either one changes the serialized value.
        /// </summary>
        [XmlIgnore]
        public string DatabaseName { get => catalog; set => catalog = value; }

        /// <summary>
        /// Null until a connection test has run.
        /// </summary>
        [XmlIgnore]
        public bool? NotConnectable { get; set; }

        /// <summary>
        /// The parts of the setup the database context builds its SQL connection from: a server
        /// written "server\instance" splits into Server and InstanceName, and a setup without a
        /// user name signs in with Windows authentication.
        /// </summary>
        [XmlIgnore]
        public string Server => server?.Split('\\')[0];

        /// <summary>
        /// For "srv\inst" this gives "inst", the text after the first backslash, while Server gives
        /// "srv"; with no backslash or a null server it is null.
        /// </summary>
        [XmlIgnore]
        public string InstanceName => server != null && server.Contains("\\") ? server.Substring(server.IndexOf('\\') + 1) : null;

        [XmlIgnore]
        public string Databaze => catalog;

        [XmlIgnore]
        public bool UseIntegratedSecurity => string.IsNullOrEmpty(username);

        [XmlIgnore]
        public string UserId => username;

        [XmlIgnore]
        public string Password => password;

        /// <summary>
        /// Fills connectionName only while it is blank, as machine name, " - ", server; with
        /// machine "PC1" and server "srv" it becomes "PC1 - srv". If reading the machine name
        /// throws, the name stays blank.
        /// </summary>
        public void BuildDefaultConnectionName()
        {
            if (string.IsNullOrWhiteSpace(connectionName))
            {
                try
                {
                    connectionName = Environment.MachineName + " - " + server;
                }
                catch
                {
                }
            }
        }

        public ConnectionParameters()
        {
            // Runs while server is still "", so a new instance is named "PC1 - "; each of the
            // other constructors chains here and then replaces that name.
            BuildDefaultConnectionName();
        }

        public ConnectionParameters(ServiceContracts.GallevanDBDataContext.ConnectionParameters cloneFrom)
            : this()
        {
            if (cloneFrom == null) throw new ArgumentNullException(nameof(cloneFrom));
            // Copies all ten fields as given, so the default name from this() is replaced and a
            // null in the source becomes null here too.
            connectionName = cloneFrom.ConnectionName;
            server = cloneFrom.Server;
            catalog = cloneFrom.Catalog;
            attachedFile = cloneFrom.AttachedFile;
            username = cloneFrom.Username;
            password = cloneFrom.Password;
            slabDataDir = cloneFrom.SlabDataDir;
            dataDirUsername = cloneFrom.DataDirUsername;
            dataDirPassword = cloneFrom.DataDirPassword;
            lanCacheDir = cloneFrom.LanCacheDir;
        }

        public ConnectionParameters(ConnectionParameters cloneFrom, string name = null)
            : this()
        {
            if (cloneFrom == null) throw new ArgumentNullException(nameof(cloneFrom));
            // A non-null name overrides the copied one, giving a copy under a new label; passing
            // null keeps the source's name.
            connectionName = name ?? cloneFrom.connectionName;
            server = cloneFrom.server;
            catalog = cloneFrom.catalog;
            attachedFile = cloneFrom.attachedFile;
            username = cloneFrom.username;
            password = cloneFrom.password;
            slabDataDir = cloneFrom.slabDataDir;
            dataDirUsername = cloneFrom.dataDirUsername;
            dataDirPassword = cloneFrom.dataDirPassword;
            lanCacheDir = cloneFrom.lanCacheDir;
        }

        public ConnectionParameters(System.Data.Common.DbConnection connection)
            : this()
        {
            // Only DataSource, InitialCatalog, UserID and Password are read from the connection
            // string; the attached file and data-folder fields stay "". The name becomes, for
            // example, "PC1 - srv".
            System.Data.SqlClient.SqlConnectionStringBuilder scsb = new System.Data.SqlClient.SqlConnectionStringBuilder(connection.ConnectionString);
            connectionName = Environment.MachineName + " - " + scsb.DataSource;

            server = scsb.DataSource;
            catalog = scsb.InitialCatalog;
            username = scsb.UserID;
            password = scsb.Password;
        }

        public override string ToString()
        {
            string retval = "";
            try
            {
                // Without an attached file the label is the builder's DataSource, which is server;
                // with one it is the file path. If building throws, such as on a null field passed
                // to a builder setter, the label becomes "srv / db".
                if (string.IsNullOrEmpty(attachedFile))
                {
                    retval = Connection.DataSource;
                }
                else
                {
                    retval = attachedFile;
                }
            }
            catch
            {
                retval = server + " / " + catalog;
            }
            return retval;
        }

        public override bool Equals(object obj)
        {
            var parameters = obj as ConnectionParameters;
            // Compares all ten fields with ordinal string equality, passwords included, so setups
            // that differ only in label or data-folder credentials are unequal.
            return parameters != null &&
                   connectionName == parameters.connectionName &&
                   server == parameters.server &&
                   catalog == parameters.catalog &&
                   attachedFile == parameters.attachedFile &&
                   username == parameters.username &&
                   password == parameters.password &&
                   slabDataDir == parameters.slabDataDir &&
                   dataDirUsername == parameters.dataDirUsername &&
                   dataDirPassword == parameters.dataDirPassword &&
                   lanCacheDir == parameters.lanCacheDir;
        }

        public override int GetHashCode()
        {
            // Folds in the same ten fields Equals compares, so equal setups hash alike; every
            // field must be non-null here, as the "" defaults provide.
            var hashCode = -1953041409;
            hashCode = hashCode * -1521134295 + connectionName.GetHashCode();
            hashCode = hashCode * -1521134295 + server.GetHashCode();
            hashCode = hashCode * -1521134295 + catalog.GetHashCode();
            hashCode = hashCode * -1521134295 + attachedFile.GetHashCode();
            hashCode = hashCode * -1521134295 + username.GetHashCode();
            hashCode = hashCode * -1521134295 + password.GetHashCode();
            hashCode = hashCode * -1521134295 + slabDataDir.GetHashCode();
            hashCode = hashCode * -1521134295 + dataDirUsername.GetHashCode();
            hashCode = hashCode * -1521134295 + dataDirPassword.GetHashCode();
            hashCode = hashCode * -1521134295 + lanCacheDir.GetHashCode();
            return hashCode;
        }

        [XmlIgnore]
        public System.Data.SqlClient.SqlConnectionStringBuilder Connection
        {
            get
            {
                System.Data.SqlClient.SqlConnectionStringBuilder connection;
                // An attached file is attached to the database on the server. The catalog
                // and credentials are the same in both branches.
                if (!string.IsNullOrEmpty(attachedFile))
                {
                    connection = new System.Data.SqlClient.SqlConnectionStringBuilder();
                    connection.DataSource = server;
                    connection.AttachDBFilename = attachedFile;
                    connection.InitialCatalog = catalog;
                    connection.UserID = username;
                    connection.Password = password;
                }
                else
                {
                    connection = new System.Data.SqlClient.SqlConnectionStringBuilder();
                    connection.DataSource = server;
                    connection.InitialCatalog = catalog;
                    connection.UserID = username;
                    connection.Password = password;
                }
                // A new builder is made on each read, so editing the returned builder changes
                // nothing here until it is assigned back through the setter.
                return connection;
            }
            set
            {
                // Only these four values are taken; attachedFile, the name and the data-folder
                // fields keep their values, and the builder's AttachDBFilename is not read.
                server = value.DataSource;
                catalog = value.InitialCatalog;
                username = value.UserID;
                password = value.Password;
            }
        }

        public void Use(Action<GallevanDBDataContext> function)
        {
            // Each call opens a new context from the current connection string and disposes it
            // when function returns or throws, so the context must not be kept past the callback.
            using (GallevanDBDataContext context = GallevanDBDataContext.GetDataContext(Connection.ConnectionString))
            {
                function(context);
            }
        }

        /// <summary>
        /// Unlike the cached FileHelper property, this builds a separate helper on every call.
        /// </summary>
        public FileHelper CreateFileHelper()
        {
            return new FileHelper(dataDirUsername, dataDirPassword, slabDataDir);
        }

        public FileHelper FileHelper
        {
            get
            {
                if (fileHelper == null)
                {
                    fileHelper = new FileHelper(dataDirUsername, dataDirPassword, slabDataDir);
                }
                return fileHelper;
            }
        }

        public string GetDataDirectory()
        {
            return FileHelper.DataDir;
        }

        public string GetJobDirectory(Job attachmentJob)
        {
            return FileHelper.JobDir(attachmentJob);
        }

        public string GetJobItemDirectory(JobItem attachmentJobItem)
        {
            return FileHelper.JobItemDir(attachmentJobItem);
        }

        public string GetCalibrationDirectory()
        {
            return FileHelper.GetCalibrationDir();
        }

        public string GetLabelDirectory()
        {
            return FileHelper.LabelsDir;
        }

        public string GetLocationMarkDirectory()
        {
            return FileHelper.LocationMarkDir("");
        }

        /// <summary>
        /// Returns null for a null source and also when copying throws; the exception is logged and
        /// swallowed, so callers see null either way.
        /// </summary>
        public static implicit operator ServiceContracts.GallevanDBDataContext.ConnectionParameters(ConnectionParameters cp)
        {
            try
            {
                if (cp == null)
                {
                    return null;
                }
                else
                {
                    ServiceContracts.GallevanDBDataContext.ConnectionParameters cpr = new ServiceContracts.GallevanDBDataContext.ConnectionParameters();

                    cpr.ConnectionName = cp.connectionName;
                    cpr.Server = cp.server;
                    cpr.Catalog = cp.catalog;
                    cpr.AttachedFile = cp.attachedFile;
                    cpr.Username = cp.username;
                    cpr.Password = cp.password;
                    cpr.SlabDataDir = cp.slabDataDir;
                    cpr.DataDirUsername = cp.dataDirUsername;
                    cpr.DataDirPassword = cp.dataDirPassword;
                    cpr.LanCacheDir = cp.lanCacheDir;
                    return cpr;
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// The job folders under a data folder: Jobs\{job} and Jobs\{job}\{item}.
    /// </summary>
    public static class FileHelperJobDirectories
    {
        /// <summary>
        /// For JobID 42 this combines DataDir with "Jobs" and then with "42", one segment per
        /// FileHelper.Combine call.
        /// </summary>
        public static string JobDir(this FileHelper fileHelper, Job job) => FileHelper.Combine(FileHelper.Combine(fileHelper.DataDir, "Jobs"), job.JobID.ToString());

        /// <summary>
        /// Goes through jobItem.Job, so the item's Job must be set; the item folder sits inside its
        /// job's folder, as Jobs\42\{JobItemID}.
        /// </summary>
        public static string JobItemDir(this FileHelper fileHelper, JobItem jobItem) => FileHelper.Combine(fileHelper.JobDir(jobItem.Job), jobItem.JobItemID.ToString());
    }
}
