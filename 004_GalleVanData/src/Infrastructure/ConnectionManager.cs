/*
 * Holds the connection settings that data access reads, and persists the named profiles they come
 * from. ConnectionProfileManager loads a camelCase JSON file into a private store when it is
 * constructed, rewrites the whole file after every change, and tracks which profile is current. A
 * profile keeps its passwords only in encrypted form, through the static PasswordProtector, and
 * builds a SQL Server connection string when asked. CreateConnectionManager copies that string and
 * a storage path into a ConnectionManager, whose getters throw until both values are set.
 */
using Microsoft.Data.SqlClient;
using System.Data.Common;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Serilog;

namespace GalleVan.Data.Infrastructure;

/// <summary>
/// Manages database and storage connection settings.
/// Set once at application startup, then dispatches to daos.
/// </summary>
public class ConnectionManager
{
    /// <summary>
    /// Null means not yet configured. The setters never store null, so once a value is set it stays
    /// set for the life of the object.
    /// </summary>
    private string? _connectionString;
    private string? _storagePath;

    /// <summary>The connection string for database access.</summary>
    public string ConnectionString
    {
        // Throws rather than returning null, so an unconfigured instance fails at its first use
        // instead of handing a null string to the database layer. Check IsConfigured first to
        // avoid the exception.
        get => _connectionString ?? throw new InvalidOperationException("Connection string has not been configured.");
        set => _connectionString = value ?? throw new ArgumentNullException(nameof(value));
    }

    /// <summary>Whether the connection string has been set.</summary>
    public bool IsConfigured => _connectionString != null;

    /// <summary>
    /// Creates a new DbContext using the configured connection string.
    /// </summary>
    public GalleVanDbContext CreateContext()
    {
        // Reads ConnectionString, so this throws InvalidOperationException if it is called before
        // the string is set. Each call returns a new context.
        return new GalleVanDbContext(ConnectionString);
    }

    /// <summary>Root path for accessing stored files (slab photos, card photos, etc.).</summary>
    public string StoragePath
    {
        // Same rule as ConnectionString: check IsStorageConfigured before reading if the path may
        // not have been set.
        get => _storagePath ?? throw new InvalidOperationException("Storage path has not been configured.");
        set => _storagePath = value ?? throw new ArgumentNullException(nameof(value));
    }

    /// <summary>Whether the storage path has been set.</summary>
    public bool IsStorageConfigured => _storagePath != null;
}

/// <summary>
/// Represents a saved connection profile for database access.
/// </summary>
[Obfuscation(Exclude = true, ApplyToMembers = true)]
public class ConnectionProfile
{
    /// <summary>Unique identifier for this profile.</summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>Friendly name for this profile (e.g., "Office Server", "Local Development").</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>Server hostname or IP address.</summary>
    public string Server { get; set; } = string.Empty;

    /// <summary>SQL Server instance name (optional).</summary>
    public string Instance { get; set; } = "GALLEVANSQL";

    /// <summary>Database name.</summary>
    public string Database { get; set; } = string.Empty;

    /// <summary>Whether to use Windows Authentication.</summary>
    public bool UseWindowsAuth { get; set; }

    /// <summary>SQL Server username (if not using Windows Auth).</summary>
    public string Username { get; set; } = string.Empty;

    /// <summary>
    /// Encrypted password (if not using Windows Auth).
    /// Stored obfuscated in the JSON file for basic protection.
    /// </summary>
    [JsonPropertyName("encryptedPassword")]
    public string? EncryptedPassword { get; set; }

    /// <summary>Path to folder containing slab photos.</summary>
    public string DataPath { get; set; } = string.Empty;

    /// <summary>Whether to use FTP mode (ViewModels use FTP instead of LAN paths).</summary>
    public bool UseFtp { get; set; }

    /// <summary>FTP username (defaults to UNC username if empty).</summary>
    public string FtpUsername { get; set; } = string.Empty;

    /// <summary>
    /// Encrypted FTP password if different from SQL password.
    /// </summary>
    [JsonPropertyName("encryptedFtpPassword")]
    public string? EncryptedFtpPassword { get; set; }

    /// <summary>LAN cache folder path for FTP mode. Photos are downloaded here for fast UI display.</summary>
    public string LanCachePath { get; set; } = string.Empty;

    /// <summary>Last time this profile was used to connect.</summary>
    public DateTime? LastUsed { get; set; }

    // Shared protector - set once at app startup
    [JsonIgnore]
    public static IPasswordProtector PasswordProtector { get; set; } = Base64PasswordProtector.Instance;

    /// <summary>
    /// Sets the password, encrypting it for storage.
    /// </summary>
    public void SetPassword(string password)
    {
        // A null or empty password clears the stored value instead of encrypting an empty string.
        // GetPassword then returns an empty string, and the JSON omits the field because nulls are
        // not written.
        if (string.IsNullOrEmpty(password))
        {
            EncryptedPassword = null;
            return;
        }

        // Encryption uses the static protector shared by every profile, so the same protector must
        // still be installed when the value is read back.
        EncryptedPassword = PasswordProtector.Encrypt(password);
    }

    /// <summary>
    /// Gets the decrypted password.
    /// </summary>
    public string GetPassword()
    {
        if (string.IsNullOrEmpty(EncryptedPassword))
            return string.Empty;

        // Any failure to decrypt, such as a value written under a different protector, yields an
        // empty string instead of an exception. BuildConnectionString and TestConnection then
        // attempt a login with a blank password.
        try
        {
            return PasswordProtector.Decrypt(EncryptedPassword);
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Sets the FTP password, encrypting it for storage.
    /// </summary>
    public void SetFtpPassword(string password)
    {
        // Same rule as SetPassword: null or empty clears the FTP value rather than encrypting it.
        if (string.IsNullOrEmpty(password))
        {
            EncryptedFtpPassword = null;
            return;
        }

        EncryptedFtpPassword = PasswordProtector.Encrypt(password);
    }

    /// <summary>
    /// Gets the decrypted FTP password.
    /// </summary>
    public string GetFtpPassword()
    {
        if (string.IsNullOrEmpty(EncryptedFtpPassword))
            return string.Empty;

        // Decryption failures are swallowed here as well and return an empty string.
        try
        {
            return PasswordProtector.Decrypt(EncryptedFtpPassword);
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Gets the full server address including instance if specified.
    /// </summary>
    [JsonIgnore]
    public string FullServerAddress
    {
        get
        {
            // Instance defaults to a non-empty name, so a profile targets a named instance unless
            // Instance is cleared. For Server "srv1" and Instance "INST" this gives "srv1\INST";
            // with Instance "" it gives just "srv1".
            if (!string.IsNullOrEmpty(Instance))
                return $"{Server}\\{Instance}";
            return Server;
        }
    }

    /// <summary>
    /// Builds a SQL Server connection string from this profile.
    /// </summary>
    public string BuildConnectionString()
    {
        // PersistSecurityInfo set to false keeps the password out of the connection string that an
        // opened connection reports.
        var builder = new SqlConnectionStringBuilder
        {
            DataSource = FullServerAddress,
            InitialCatalog = Database,
            TrustServerCertificate = true,
            PersistSecurityInfo = false
        };

        // With Windows authentication no user or password is added, so Username and the stored
        // password are ignored even when they are set.
        if (UseWindowsAuth)
        {
            builder.IntegratedSecurity = true;
        }
        else
        {
            builder.IntegratedSecurity = false;
            builder.UserID = Username;
            // The password is decrypted on every call, so the plain text exists only in the
            // returned connection string, never in the profile itself.
            builder.Password = GetPassword();
        }

        return builder.ConnectionString;
    }

    /// <summary>
    /// Creates a copy of this profile for editing without affecting the original.
    /// </summary>
    public ConnectionProfile Clone()
    {
        // Encrypted values are copied as they are, without decrypting. The Id is kept, so passing
        // the edited copy to SaveProfile replaces the original entry.
        return new ConnectionProfile
        {
            Id = Id,
            Name = Name,
            Server = Server,
            Instance = Instance,
            Database = Database,
            UseWindowsAuth = UseWindowsAuth,
            Username = Username,
            EncryptedPassword = EncryptedPassword,
            DataPath = DataPath,
            UseFtp = UseFtp,
            FtpUsername = FtpUsername,
            EncryptedFtpPassword = EncryptedFtpPassword,
            LanCachePath = LanCachePath,
            LastUsed = LastUsed
        };
    }
}

/// <summary>
/// Manages persistence of connection profiles to local storage.
/// </summary>
public class ConnectionProfileManager
{
    /// <summary>
    /// Names are written in camelCase and nulls are skipped. Name matching stays case-sensitive, so
    /// any key in the file that differs from these camelCase names loads as the property's default.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    private readonly string _filePath;
    /// <summary>
    /// The in-memory copy of the file. Every public mutator changes it and then calls Save, which
    /// rewrites the whole file.
    /// </summary>
    private ProfileStore _store;

    // Shared normalizer - set once at app startup
    public static IPathNormalizer PathNormalizer { get; set; } = PassthroughPathNormalizer.Instance;

    /// <summary>
    /// Container for all profiles and the current selection.
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    private class ProfileStore
    {
        /// <summary>
        /// This id is not checked against Profiles, so it can name a profile that no longer exists;
        /// CurrentProfile then returns null.
        /// </summary>
        public Guid? CurrentProfileId { get; set; }
        public List<ConnectionProfile> Profiles { get; set; } = new();
    }

    /// <summary>All saved profiles.</summary>
    public IReadOnlyList<ConnectionProfile> Profiles => _store.Profiles;

    /// <summary>Currently selected profile ID.</summary>
    public Guid? CurrentProfileId
    {
        get => _store.CurrentProfileId;
        set
        {
            _store.CurrentProfileId = value;
            // Saves immediately, without checking that the id exists and without updating
            // LastUsed. SetCurrentProfile does both.
            Save();
        }
    }

    /// <summary>Currently selected profile.</summary>
    public ConnectionProfile? CurrentProfile
    {
        get
        {
            if (!CurrentProfileId.HasValue)
                return null;
            // Returns null both when nothing is selected and when the stored id matches no
            // profile.
            return _store.Profiles.FirstOrDefault(p => p.Id == CurrentProfileId.Value);
        }
    }

    /// <summary>
    /// Creates a ConnectionProfileManager using the default storage location.
    /// Production apps should use this to share unified settings.
    /// </summary>
    public ConnectionProfileManager() : this(GetDefaultPath())
    {
    }

    /// <summary>
    /// Creates a ConnectionProfileManager using a custom file path.
    /// Use this for development/testing to isolate settings from production.
    /// </summary>
    public ConnectionProfileManager(string filePath)
    {
        _filePath = filePath;
        // The file is loaded only here. Later changes made to the file from outside are not seen,
        // and the next Save overwrites them.
        _store = Load();
    }

    /// <summary>
    /// Gets the default path for the connections file.
    /// All GalleVan apps share the same connections.json for unified settings.
    /// </summary>
    private static string GetDefaultPath()
    {
        var folder = Path.Combine(
            // DoNotVerify: ~/.config is used even before it exists (else the path is relative).
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "GalleVan");
        // Creating the folder is a side effect of the parameterless constructor, even if nothing
        // is ever saved.
        Directory.CreateDirectory(folder);
        return Path.Combine(folder, "connections.json");
    }

    private ProfileStore Load()
    {
        // A missing file is the normal first-run case and yields an empty store with no current
        // profile.
        if (!File.Exists(_filePath))
        {
            Log.Debug("Connection profiles file does not exist: {Path}", _filePath);
            return new ProfileStore();
        }

        try
        {
            var json = File.ReadAllText(_filePath);
            // A file containing the JSON literal null deserializes to null, which the next line
            // replaces with an empty store.
            var store = JsonSerializer.Deserialize<ProfileStore>(json, JsonOptions);
            var result = store ?? new ProfileStore();
            Log.Debug("Loaded {Count} connection profiles from {Path}, CurrentProfileId={CurrentId}",
                result.Profiles.Count, _filePath, result.CurrentProfileId);
            return result;
        }
        catch (Exception ex)
        {
            // Unreadable or malformed files are logged and replaced by an empty store. The next
            // Save then overwrites the bad file with that empty store.
            Log.Error(ex, "Failed to load connection profiles from {Path}", _filePath);
            return new ProfileStore();
        }
    }

    private void Save()
    {
        try
        {
            // Recreates the folder in case it was removed after construction. A bare file name has
            // no directory part, so the check skips it.
            var folder = Path.GetDirectoryName(_filePath);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            var json = JsonSerializer.Serialize(_store, JsonOptions);
            File.WriteAllText(_filePath, json);
            Log.Debug("Saved {Count} connection profiles to {Path}, CurrentProfileId={CurrentId}",
                _store.Profiles.Count, _filePath, _store.CurrentProfileId);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to save connection profiles to {Path}", _filePath);
            // Unlike Load, write failures reach the caller after they are logged. SaveProfile,
            // DeleteProfile and the CurrentProfileId setter can therefore throw after the
            // in-memory change has already been made.
            throw;
        }
    }

    /// <summary>
    /// Adds or updates a profile.
    /// </summary>
    public void SaveProfile(ConnectionProfile profile)
    {
        var existing = _store.Profiles.FirstOrDefault(p => p.Id == profile.Id);
        if (existing != null)
        {
            // Removing and then appending moves an updated profile to the end of the list, so list
            // order follows the most recent save, not creation.
            _store.Profiles.Remove(existing);
        }
        // The caller's object itself is stored, so changing it later alters the in-memory store
        // without saving. Edit a Clone and save that instead.
        _store.Profiles.Add(profile);
        Save();
    }

    /// <summary>
    /// Deletes a profile by ID.
    /// </summary>
    public bool DeleteProfile(Guid id)
    {
        var existing = _store.Profiles.FirstOrDefault(p => p.Id == id);
        if (existing == null)
            return false;

        _store.Profiles.Remove(existing);

        // Clear current selection if deleting the current profile
        if (_store.CurrentProfileId == id)
        {
            // Selection moves to the first remaining profile, or to null when the list is now
            // empty. Deleting any other profile leaves the selection as it was.
            _store.CurrentProfileId = _store.Profiles.FirstOrDefault()?.Id;
        }

        Save();
        return true;
    }

    /// <summary>
    /// Sets the current profile and marks it as last used.
    /// </summary>
    public void SetCurrentProfile(Guid id)
    {
        var profile = _store.Profiles.FirstOrDefault(p => p.Id == id);
        // An unknown id is silently ignored, leaving both the selection and the file unchanged.
        if (profile != null)
        {
            // LastUsed is stored in UTC, and the single Save covers both this and the new
            // selection.
            profile.LastUsed = DateTime.UtcNow;
            _store.CurrentProfileId = id;
            Save();
        }
    }

    /// <summary>
    /// Tests a connection profile without saving it.
    /// </summary>
    public static (bool Success, string Message) TestConnection(ConnectionProfile profile)
    {
        try
        {
            // No InitialCatalog is set, so this checks only that the server accepts the
            // credentials, not that the profile's database exists. ConnectTimeout limits the
            // attempt to 10 seconds.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = profile.FullServerAddress,
                IntegratedSecurity = profile.UseWindowsAuth,
                TrustServerCertificate = true,
                ConnectTimeout = 10
            };

            if (!profile.UseWindowsAuth)
            {
                builder.UserID = profile.Username;
                builder.Password = profile.GetPassword();
            }

            using var connection = new SqlConnection(builder.ConnectionString);
            connection.Open();

            return (true, $"Connected to {profile.FullServerAddress}");
        }
        catch (Exception ex)
        {
            // Every failure, including a bad server name or a rejected login, comes back as the
            // exception message instead of being thrown.
            return (false, ex.Message);
        }
    }

    /// <summary>
    /// Gets a list of databases available on a server.
    /// </summary>
    public static List<string> GetDatabases(ConnectionProfile profile)
    {
        var databases = new List<string>();

        try
        {
            // Uses the same settings as TestConnection, with no catalog, so databases can be
            // listed before one has been chosen.
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = profile.FullServerAddress,
                IntegratedSecurity = profile.UseWindowsAuth,
                TrustServerCertificate = true,
                ConnectTimeout = 10
            };

            if (!profile.UseWindowsAuth)
            {
                builder.UserID = profile.Username;
                builder.Password = profile.GetPassword();
            }

            using var connection = new SqlConnection(builder.ConnectionString);
            connection.Open();

            using var command = connection.CreateCommand();
            // The four system databases are left out, and the names come back sorted.
            command.CommandText = "SELECT name FROM sys.databases WHERE name NOT IN ('master', 'model', 'msdb', 'tempdb') ORDER BY name";

            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                databases.Add(reader.GetString(0));
            }
        }
        catch
        {
            // Return empty list on error
        }

        // After a failure the list holds only the names read before the error, often none. An
        // empty result therefore looks the same whether the server has no user databases or the
        // connection failed.
        return databases;
    }

    /// <summary>
    /// Creates a ConnectionManager for the current profile.
    /// </summary>
    public ConnectionManager? CreateConnectionManagerForCurrent()
    {
        var profile = CurrentProfile;
        if (profile == null)
            return null;

        return CreateConnectionManager(profile);
    }

    /// <summary>
    /// Creates a ConnectionManager for a specific profile.
    /// </summary>
    public ConnectionManager CreateConnectionManager(ConnectionProfile profile)
    {
        // The connection string carries the profile's database and decrypted password. In FTP mode
        // DataPath is passed through unchanged; otherwise it goes through the static
        // PathNormalizer, which startup code can replace.
        return new ConnectionManager
        {
            ConnectionString = profile.BuildConnectionString(),
            StoragePath = profile.UseFtp
                ? profile.DataPath
                : PathNormalizer.Normalize(profile.DataPath)
        };
    }
}
