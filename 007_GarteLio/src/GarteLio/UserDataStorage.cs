using PelleVio;
using ServiceContracts;
using System;
using System.IO;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace GarteLio
{
    /// <summary>
    /// Reads and writes per-user settings: one UserData row per user and property.
    /// </summary>
    public class UserDataStorage
    {
        /// <summary>
        /// The file helper passed to the constructor
        /// </summary>
        private FileHelper fileHelper;
        private readonly GallevanDBDataContext database;
        /// <summary>
        /// If true then the user data was extractable
        /// </summary>
        public Boolean UserDataAvailable { get; private set; }

        private Boolean _TestUserData = false;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="database">Pass the database the Userdata should be sourced/stored to/from</param>
        public UserDataStorage(GallevanDBDataContext database, FileHelper helper = null, string forcedUser = null)
        {
            this.database = database;
            fileHelper = helper;
            _ForcedUser = forcedUser;
        }

        private string _ForcedUser = null;

        /// <summary>
        /// The name of the forced user. If the property is empty or null then there is no forced user.
        /// </summary>
        public string ForcedUser
        {
            get
            {
                return _ForcedUser;
            }
            set
            {
                _ForcedUser = value;
            }
        }

        /// <summary>
        /// The forced user, or else this machine's user as the web apps name it (MACHINE\user).
        /// </summary>
        private string GetCurrentUserName()
        {
            return string.IsNullOrEmpty(_ForcedUser) ? Environment.MachineName + "\\" + Environment.UserName : _ForcedUser;
        }

        /// <summary>
        /// The stored rows of a datum of the current user.
        /// </summary>
        public IQueryable<UserData> UserDataQuery(string property)
        {
            string user = GetCurrentUserName();
            return database.UserDatas.Where(d => d.Username == user && d.Property == property);
        }

        /// <summary>
        /// This method retrieves a specific datum from the database
        /// </summary>
        /// <param name="property">The string that identifies the datum</param>
        private UserData GetUserData(string property)
        {
            // A datum set but not yet committed is found among the pending rows.
            string user = GetCurrentUserName();
            UserData pending = database.GetChangeSet().Inserts.OfType<UserData>().FirstOrDefault(d => d.Username == user && d.Property == property);
            if (pending != null)
                return pending;
            try
            {
                UserData stored = UserDataQuery(property).FirstOrDefault();
                UserDataAvailable = true;
                return stored;
            }
            catch (SqlException)
            {
                UserDataAvailable = false;
                return null;
            }
        }

        /// <summary>
        /// Writes the pending data to the database; false when the database cannot be reached.
        /// </summary>
        private Boolean CommitChanges()
        {
            try
            {
                database.SubmitChanges();
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Encoded data is kept as base-64 text of its UTF-8 bytes.
        /// </summary>
        private static string Encode(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        private static string Decode(string value)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }

        /// <summary>
        /// Extracts the value of a specific datum
        /// </summary>
        /// <param name="property">The string that identifies the datum</param>
        /// <param name="userDataValue">The output value</param>
        /// <param name="decode">Pass true if the UserData should be decoded</param>
        /// <returns>True if the value was available. If there was no value, or the value didn't exist then it will return false.</returns>
        public Boolean GetUserDataValue<T>(String property, out T userDataValue, Boolean decode = false)
            where T : class, new()
        {
            String text = GetUserDataString(property, decode);
            if (text == null)
            {
                userDataValue = new T();
                return false;
            }
            using (StringReader reader = new StringReader(text))
                userDataValue = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            return true;
        }

        /// <summary>
        /// Sets the value of a specific datum
        /// </summary>
        /// <param name="property">The string that identifies the property you want to set the value for</param>
        /// <param name="userDataValue">The value you want to go in the datum</param>
        /// <param name="encoded">True if you need the data encoded</param>
        /// <returns>Returns true is the data is successfully saved</returns>
        public Boolean SetUserDataValue<T>(String property, T userDataValue, Boolean encoded = false, Boolean commitChanges = false)
            where T : class, new()
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, userDataValue);
                return SetUserDataString(property, writer.ToString(), encoded, commitChanges);
            }
        }

        /// <summary>
        /// Extracts a string from the user configuration data.
        /// </summary>
        /// <param name="property">The name of the datum to be returned.</param>
        /// <param name="decode">Pass true if the the data is encoded</param>
        /// <returns>The content of the datum.</returns>
        public String GetUserDataString(String property, Boolean decode = false)
        {
            String value = GetUserData(property)?.Value;
            return value != null && decode ? Decode(value) : value;
        }

        /// <summary>
        /// Retrieves a MemoryStream from the UserStorage
        /// </summary>
        /// <param name="property">The UserData property you want to extract</param>
        /// <param name="decode">If true then the file will be decoded before being returned</param>
        /// <returns>The MemoryStream from the User Data</returns>
        public MemoryStream GetUserDataStream(String property, Boolean decode = false)
        {
            // Streams are kept as base-64 text.
            String text = GetUserDataString(property, decode);
            return text == null ? null : new MemoryStream(Convert.FromBase64String(text));
        }

        /// <summary>
        /// Sets a MemoryStream to user data
        /// </summary>
        /// <param name="property">The property of the object as is about to be set</param>
        /// <param name="value">The value to be set</param>
        /// <param name="encode">True if you need the data encoded</param>
        /// <param name="commitChanges">True if you need the changes to be committed</param>
        /// <returns>True if the data was successfully saved</returns>
        public Boolean SetUserDataStream(String property, MemoryStream value, Boolean encode = false, Boolean commitChanges = true)
        {
            return SetUserDataString(property, Convert.ToBase64String(value.ToArray()), encode, commitChanges);
        }

        /// <summary>
        /// Saves a string to the database under a specific name
        /// </summary>
        /// <param name="property">The property name the string needs to be stored under</param>
        /// <param name="value">The string that has to be saved to UserData</param>
        /// <param name="encode">Contents set to true to encode sensitive data</param>
        public Boolean SetUserDataString(String property, String value, Boolean encode = false, Boolean commitChanges = true)
        {
            UserData datum = GetUserData(property);
            if (datum == null)
            {
                datum = new UserData { UserDataID = Guid.NewGuid(), Username = GetCurrentUserName(), Property = property };
                database.UserDatas.InsertOnSubmit(datum);
            }
            datum.Value = value != null && encode ? Encode(value) : value;
            return !commitChanges || CommitChanges();
        }

        /// <summary>
        /// Reads a custom setting stored as a string; a setting never stored reads as the default.
        /// </summary>
        /// <param name="property">The name the setting is stored under</param>
        /// <param name="defaultValue">The value of a setting that was never stored</param>
        public String GetCustomData(String property, String defaultValue)
        {
            return GetUserDataString(property) ?? defaultValue;
        }

        /// <summary>
        /// Stores a custom setting as a string.
        /// </summary>
        /// <param name="property">The name the setting is stored under</param>
        /// <param name="value">The string to store</param>
        public Boolean SetCustomData(String property, String value)
        {
            return SetUserDataString(property, value);
        }

    }
}
