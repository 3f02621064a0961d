using System;
using System.Security.Cryptography;
using System.Text;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// The database a workstation works with, and who it is: the computer's ID and the contact that
    /// logs in.
    /// </summary>
    public class DatabaseManagement
    {
        private readonly ConnectionParameters connection;

        /// <summary>
        /// Works with the current connection of the saved settings.
        /// </summary>
        public DatabaseManagement()
            : this(PublicSettings.CurrentConnection == null ? null : new ConnectionParameters(PublicSettings.CurrentConnection))
        {
        }

        public DatabaseManagement(ConnectionParameters connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// The same for every run on this computer: built from its name.
        /// </summary>
        public Guid ID
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName)));
                }
            }
        }

        /// <summary>
        /// The user the connection logs in as, or the Windows user where it names none.
        /// </summary>
        public string Contact => string.IsNullOrEmpty(connection?.username) ? Environment.UserName : connection.username;

        public GallevanDBDataContext NewDataContext()
        {
            return GallevanDBDataContext.GetDataContext(connection.Connection.ConnectionString);
        }
    }
}
