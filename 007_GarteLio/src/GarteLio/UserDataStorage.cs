using PelleVio;
using ServiceContracts;
using System;
using System.IO;
using System.Linq;
using UserData = GarteLio.GallevanDatabase.UserData;

namespace GarteLio
{
    /// <summary>
    /// Reads and writes per-user settings. As written, the database and forcedUser constructor
    /// arguments are not kept; only the file helper is stored.
    /// </summary>
    public class UserDataStorage
    {
        /// <summary>
        /// The file helper passed to the constructor
        /// </summary>
        private FileHelper fileHelper;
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
            fileHelper = helper;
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
        /// The current user is always the forced user, so it is null unless ForcedUser has been
        /// set.
        /// </summary>
        private string GetCurrentUserName()
        {
            return _ForcedUser;
        }

        /// <summary>
        /// This method retrieves a specific datum from the database
        /// </summary>
        /// <param name="property">The string that identifies the datum</param>
        private UserData GetUserData(string property)
        {
            // Always returns null.
            return null;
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
            // Always sets the output to a new default T and returns true, whatever the property or
            // decode flag.
            userDataValue = new T();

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
            // Always returns true and stores nothing.
            return true;
        }

        /// <summary>
        /// Extracts a string from the user configuration data.
        /// </summary>
        /// <param name="property">The name of the datum to be returned.</param>
        /// <param name="decode">Pass true if the the data is encoded</param>
        /// <returns>The content of the datum.</returns>
        public String GetUserDataString(String property, Boolean decode = false)
        {

            // Always returns null, whatever the property.
            return null;
        }

        /// <summary>
        /// Retrieves a MemoryStream from the UserStorage
        /// </summary>
        /// <param name="property">The UserData property you want to extract</param>
        /// <param name="decode">If true then the file will be decoded before being returned</param>
        /// <returns>The MemoryStream from the User Data</returns>
        public MemoryStream GetUserDataStream(String property, Boolean decode = false)
        {

            // Always returns null, so callers must handle a missing stream.
            return null;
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

            // Always returns true; the stream is neither read nor stored.
            return true;
        }

        /// <summary>
        /// Saves a string to the database under a specific name
        /// </summary>
        /// <param name="property">The property name the string needs to be stored under</param>
        /// <param name="value">The string that has to be saved to UserData</param>
        /// <param name="encode">Contents set to true to encode sensitive data</param>
        public Boolean SetUserDataString(String property, String value, Boolean encode = false, Boolean commitChanges = true)
        {

            // Always returns true; the value is not saved.
            return true;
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
