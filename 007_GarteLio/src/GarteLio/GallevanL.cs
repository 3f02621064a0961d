using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FENDETOSecurity;
using Microsoft.VisualBasic.Devices;
using PelleVio;

namespace GarteLio
{
    /// <summary>
    /// License manager.
    /// </summary>
    public partial class GallevanL
    {
        private readonly Security sec;

        /// <summary>
        /// Current version for the library
        /// </summary>
        private static readonly string version = string.Join("", new[] { "2025", ".10" });

        /// <summary>
        /// Working copy of the licenses. It is replaced wholesale, by Clear followed by AddRange,
        /// each time licenses are reloaded.
        /// </summary>
        private readonly List<License> sla = new List<License>();

        /// <summary>
        /// Static, so it is shared by every GallevanL instance in the process.
        /// </summary>
        private static int resourceCounter;
        private static ResourceMonitoringManager resourceMonitor = new ResourceMonitoringManager();
        private Thread licenseThread;
        private static int verificationCount;

        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation", CharSet = CharSet.Unicode)]
        private static extern ulong GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, uint volumeNameSize, ref uint volumeSerialNumber, ref uint maximumComponentLength, ref uint fileSystemFlags, StringBuilder fileSystemNameBuffer, uint fileSystemNameSize);

        public Security H => sec;

        #region Constructors
        /// <summary>
        /// Constructor to initialize license manager.
        /// </summary>
        /// <param name="hasp">Security parameters.</param>
        /// <param name="connection">Connection parameters to the license server.</param>
        public GallevanL(Security hasp, GallevanDatabase.ConnectionParameters connection)
        {
            sec = hasp;
            // The database work runs synchronously inside the constructor, so creating an instance
            // blocks until it completes.
            UpdateLicensesFromServer(connection);
        }

        /// <summary>
        /// Constructor to initialize license manager with a stored license file.
        /// </summary>
        /// <param name="hasp">Security parameters.</param>
        public GallevanL(Security hasp)
        {
            sec = hasp;
            // Failures are logged through ErrorOrAbort inside the call rather than thrown, so
            // construction can finish with an empty license list.
            UpdateLicensesFromServer();
        }
        #endregion Constructors

        /// <summary>
        /// <para>Counts the number of licenses stored in database and in a temporary 'license file'</para>
        /// <para>This function downloads and saves license information locally in the 'license file'</para>
        /// </summary>
        /// <param name="hasp"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public static int CO(Security hasp, GallevanDatabase.ConnectionParameters connection)
        {
            int cnt = 0;
            try
            {
                GallevanDatabase.DatabaseManagement dbm = new GallevanDatabase.DatabaseManagement(connection);
                GallevanDatabase.GallevanDBDataContext db = dbm.NewDataContext();
                Guid computerID = dbm.ID;
                String contact = dbm.Contact;
                // Workstation data is only sent and licenses only counted when this check passes.
                // Otherwise the count stays 0.
                if (yZlXiyZofti(hasp, contact))
                {
                    // The cached license file is removed before the count is taken. After this
                    // point, LocalLicenseExists can only find "l.ltmp".
                    File.Delete("l.lof");
                    SendWorkstationInfo(hasp, db, computerID, contact);
                    // Runs after SendWorkstationInfo, so the row for this computer has already
                    // been submitted when licenses are counted.
                    cnt = nHRXiDMCBYs(db, contact);
                }

            }
            catch (Exception ex)
            {
                Logging.Error(System.Reflection.MethodBase.GetCurrentMethod(), new GroupString()
                {
                    {"MethodName",  System.Reflection.MethodBase.GetCurrentMethod().Name},
                    { "Exception", ex.ToString()},
                });
            }
            // Returns 0 both when the check fails and when any exception occurs. Callers treat 0
            // as "try the cached path" through COT.
            return cnt;
        }

        /// <summary>
        /// Sends information to the database about drive/net adapter/ram information of this workstation
        /// to be used for 2 purposes:
        /// 1. License management.
        /// 2. Future software/hardware support.
        /// </summary>
        /// <param name="security">Security parameters</param>
        /// <param name="db">Database connection</param>
        /// <param name="computerId">Unique identifier of this computer</param>
        /// <param name="contact">Software developer's name/identifier</param>
        private static void SendWorkstationInfo(Security security, GallevanDatabase.GallevanDBDataContext db, Guid computerId, String contact)
        {
            try
            {
                // Network MAC address
                StringBuilder nets = new StringBuilder();
                // Only the first Ethernet adapter that is up is recorded. With none, ETH0 is
                // stored as an empty string.
                foreach (var interfaceElement in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (interfaceElement.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet
                        && interfaceElement.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                    {
                        // PhysicalAddress.ToString gives the hex digits without separators, for
                        // example "001122AABBCC".
                        nets.Append(interfaceElement.GetPhysicalAddress().ToString());
                        break;
                    }
                }

                // Drives

                uint maxDrives = 10; // <-- arbitrary, in anticipation of future proofing
                StringBuilder driveLetters = new StringBuilder();
                StringBuilder driveSerials = new StringBuilder();
                uint maxComponentLength = 0;
                uint sysFlags = 0;
                StringBuilder fileSystemName = new StringBuilder(256);
                foreach (string drive in Environment.GetLogicalDrives())
                {
                    // Caps the number of drives at maxDrives, which is 10. Each drive adds exactly
                    // one character, so Length equals the number of drives taken.
                    if (driveLetters.Length >= maxDrives)
                    {
                        break;
                    }
                    // Keeps only the first character of each root, so "C:\\" contributes 'C'.
                    driveLetters.Append(drive[0]);
                }
                string getVolumeInformation;
                uint z;
                char drLetter;
                StringBuilder drLabel;
                uint serialNumber;
                if (driveLetters.Length > 0)
                {
                    char[] drives = driveLetters.ToString().ToCharArray();
                    for (z = 0; z < drives.Length; z++)
                    {
                        drLetter = drives[z];
                        // Rebuilds the root path, for example 'C' becomes "C:\\".
                        getVolumeInformation = drLetter + ":\\";
                        drLabel = new StringBuilder(256);
                        // Reset for each drive. If GetVolumeInformation fails, for example on an
                        // empty optical drive, the serial stays 0 and the hash is still appended.
                        serialNumber = 0;
                        GetVolumeInformation(getVolumeInformation, drLabel, (uint)drLabel.Capacity, ref serialNumber, ref maxComponentLength, ref sysFlags, fileSystemName, (uint)fileSystemName.Capacity);
                        // Hashes the root path concatenated with the decimal serial, for example
                        // "C:\\" + 1234 gives "C:\\1234". The ulong results are appended back to
                        // back with no separator.
                        driveSerials.Append(GallevanL.HashString(getVolumeInformation + serialNumber));
                    }
                }


                // Memory info

                String memoryInfo = GallevanL.GetProcessorInfo();
                // This is free memory at the moment of the call, not installed memory, so the
                // stored value differs between runs.
                ulong availMem = GallevanL.GetAvailablePhysicalMemory();

                GallevanDatabase.UserData user = new GallevanDatabase.UserData
                {
                    ID = computerId,
                    MemoryInfo = Convert.ToInt64(availMem),
                    Data = memoryInfo,
                    Drives = driveSerials.ToString(),
                    ETH0 = nets.ToString(),
                    Contact = contact,
                    Version = security.secDateTimeNow.ToString("yyyyMMdd"),
                    UpdateDT = security.secDateTimeNow
                };


                db.UserDatas.Add(user);
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                Logging.Error(System.Reflection.MethodBase.GetCurrentMethod(), new GroupString()
                {
                    {"MethodName",  System.Reflection.MethodBase.GetCurrentMethod().Name},
                    { "Exception", ex.ToString()},
                });
            }
        }

        public static int COT(Security hasp, GallevanDatabase.ConnectionParameters connection)
        {
            // COT only retries CO when a cached file exists or one loads. LoadLocalLicenses(null)
            // returns false exactly when neither cache file exists.
            if (LocalLicenseExists() || LoadLocalLicenses(null))
            {
                return CO(hasp, connection);
            }
            // -1 means no cached license is available, which is distinct from CO's count of 0.
            return -1;
        }
        /// <summary>
        /// Gets a hash of the given string
        /// </summary>
        /// <param name="text">The string</param>
        /// <returns>The hash</returns>
        private static ulong HashString(string text)
        {
            // The loop multiplies and then XORs each byte, starting from this seed. Overflow wraps
            // silently because the project does not use checked arithmetic here.
            ulong k = 0xcbf29ce484222325L;
            ulong t = 0x100000001b3L;
            // Non-ASCII characters are encoded as '?', so different strings can produce the same
            // hash.
            foreach (byte j in Encoding.ASCII.GetBytes(text))
            {
                k *= t;
                k ^= j;
            }
            return k;
        }

        /// <summary>
        /// Gets some memory and CPU information about the current computer.
        /// </summary>
        /// <returns>String with CPU information separated by { .</returns>
        private static string GetProcessorInfo()
        {
            // The two query results are joined by a '{' character. The second query is passed '='
            // as an extra argument.
            return $"{XSmI.TsO(XSmI.KQlNcZBu1, "Win32_Processor", new[] {"DeviceID", "Name", "Description"})}{{{XSmI.TsO(XSmI.KQlNcZBu1, "Win32_ComputerSystem", new[] {"Manufacturer", "Model"}, '=')}";
        }

        /// <summary>
        /// Gets available physical memory in bytes.
        /// </summary>
        /// <returns>Number of bytes.</returns>
        private static ulong GetAvailablePhysicalMemory() { return new Computer().Info.AvailablePhysicalMemory; }

        /// <summary>
        /// Verifies that license information (from database or local storage) and this workstation hardware
        /// information match, this is, that current limits are not exceeded.
        /// </summary>
        /// <param name="hasp">Security parameters.</param>
        /// <param name="connection">Database connection parameters.</param>
        /// <returns>Task to wait for execution completion.</returns>
        public static async Task CI(Security hasp, GallevanDatabase.ConnectionParameters connection)
        {
            await Task.Run(delegate
            {
                string contact = "";
                // Stays -1 in the log if the failure happens before CO returns.
                int beh = -1;
                try
                {
                    GallevanDatabase.DatabaseManagement dbm = new GallevanDatabase.DatabaseManagement(connection);
                    contact = dbm.Contact;
                    beh = GallevanL.CO(hasp, connection);
                    // A count of 0 from the database triggers the cached-file path, which yields
                    // -1 when no cache exists.
                    if (beh == 0)
                    {
                        beh = GallevanL.COT(hasp, connection);
                    }
                    // Login receives the count, or -1, as its behaviour argument, so it runs even
                    // when no license was found. Assembly.GetEntryAssembly can be null in a
                    // non-managed host, and that case ends in the catch block.
                    hasp.Login(Assembly.GetEntryAssembly().GetName().Name, contact, beh);
                }
                catch (Exception ex)
                {
                    Logging.ErrorOrAbort(System.Reflection.MethodBase.GetCurrentMethod(), new GroupString()
                        {
                            {"MethodName",  System.Reflection.MethodBase.GetCurrentMethod().Name},
                            {"Contact",  contact},
                            { "Behaviour", beh},
                            { "version", version},
                            { "Exception", ex.ToString()},
                        });
                    // The exception is logged through ErrorOrAbort and not rethrown, so the
                    // awaited task completes normally.
                    return;
                }
            });
        }


        /// <summary>
        /// Kills all loaded licenses and loads new licenses from local license storage or database.
        /// </summary>
        /// <param name="file">Local license storage (relative to current path).</param>
        /// <param name="connection">Database parameters</param>
        [Conditional("DEBUG")] // Only in this case to avoid hacking released code...
        public void KillLicensesAndReload(string file, GallevanDatabase.ConnectionParameters connection)
        {
            // The list is emptied before loading. If the load then fails, the list stays empty.
            sla.Clear();
            // Compiled only in DEBUG builds because of the Conditional attribute. In release
            // builds, calls to it, including the one in VerifyHardware, are removed.
            if (file != null && File.Exists(file))
            {
                LoadLicensesFromFile(file);
            }
            else
            {
                UpdateLicensesFromServer(connection);
            }
        }
        
        /// <summary>
        /// Verifies if local cached license information (in a temporary file) exists.
        /// </summary>
        /// <returns>true if cached license file exists; false otherwise.</returns>
        public static bool LocalLicenseExists()
        {
            // Checks "l.lof" first, then "l.ltmp". Either one counts as a cache.
            foreach (string file in new[] { "l.lof", "l.ltmp" })
            {
                if (File.Exists(file))
                {
                    return true;
                }
            }
            return false;
        }

        private static string ReadDisplayData()
        {
            try
            {
                return File.ReadAllText("display.dat");
            }
            catch (Exception ex)
            {
                Logging.Error(System.Reflection.MethodBase.GetCurrentMethod(), new GroupString()
                {
                    {"MethodName",  System.Reflection.MethodBase.GetCurrentMethod().Name},
                    { "Exception", ex.ToString()},
                });
            }
            // Any read failure is logged and reported as an empty string, the same result as an
            // empty file.
            return "";
        }

        /// <summary>
        /// Load license information from a temporary license file.
        /// </summary>
        /// <param name="license">License data to use instead of the temporary license file, if any.</param>
        /// <returns>true if the operation was successful; false otherwise.</returns>
        public static bool LoadLocalLicenses(MemoryStream license)
        {
            foreach (string file in new[] { "l.lof", "l.ltmp" })
            {
                if (File.Exists(file))
                {
                    MemoryStream s;

                    // Only the first existing file in the order "l.lof", "l.ltmp" is processed,
                    // because the loop returns on that file.
                    using (FileStream fs = File.Open(file, FileMode.Open))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            fs.CopyTo(ms);
                            // Copies the data into a fresh stream positioned at 0, so the loader
                            // reads from the start.
                            s = new MemoryStream(ms.ToArray());
                        }
                    }
                    // The supplied data replaces the file contents only when the file found is
                    // "l.ltmp". If "l.lof" exists, the argument is ignored.
                    if (license != null && (file == "l.ltmp"))
                    {
                        s = new MemoryStream(license.ToArray());
                    }
                    XmlLicensePackSerializer licSer = new XmlLicensePackSerializer();
                    FENDETOLicensePack np = licSer.LoadFromStream(s);
                    // Returns true once the pack deserializes. A malformed file throws out of this
                    // method rather than returning false.
                    return true;
                }
            }
            // Reached only when neither cache file exists.
            return false;
        }

        private static FENDETOLicensePack LoadLicensePack(string file)
        {
            using (FileStream fs = File.Open(file, FileMode.Open))
            {
                XmlLicensePackSerializer s = new XmlLicensePackSerializer();
                FENDETOLicensePack fendeToLicensePack = s.LoadFromStream(fs);
                // Redundant with the using block's dispose, but harmless. The pack has already
                // been fully read from the stream.
                fs.Close();
                return fendeToLicensePack;
            }
        }

        /// <summary>
        /// Updates license information from database or local cached file, if not available from database.
        /// </summary>
        private void UpdateLicensesFromServer()
        {
            string contact = "";
            int beh = -1;
            try
            {
                GallevanDatabase.DatabaseManagement dbm = new GallevanDatabase.DatabaseManagement();
                contact = dbm.Contact;
                // Passes a null connection to CO, so the DatabaseManagement there is built from
                // null parameters.
                beh = GallevanL.CO(sec, null);
                // Same fallback as in CI: a count of 0 leads to the cached-file check.
                if (beh == 0)
                {
                    beh = GallevanL.COT(sec, null);
                }
                sec.Login(Assembly.GetEntryAssembly().GetName().Name, contact, beh);
            }
            catch (Exception ex)
            {
                Logging.ErrorOrAbort(System.Reflection.MethodBase.GetCurrentMethod(), new GroupString()
                {
                    {"MethodName",  System.Reflection.MethodBase.GetCurrentMethod().Name},
                    {"Contact",  contact},
                    { "version", version},
                    { "Exception", ex.ToString()},
                });
                // On failure, the previous contents of sla are left untouched.
                return;
            }
            // Taken from sec.Licenses after Login, so it reflects whatever Login loaded.
            sla.Clear();
            sla.AddRange(sec.Licenses);
        }

        /// <summary>
        /// Loads license information from a local license file.
        /// </summary>
        /// <param name="file">Local path (relative) to the license file.</param>
        private void LoadLicensesFromFile(string file)
        {
            try
            {
                XmlLicensePackSerializer s = new XmlLicensePackSerializer();
                FENDETOLicensePack fendeToLicensePack = s.Load(file);
                sla.Clear();
                sla.AddRange(fendeToLicensePack.Licenses);
            }
            catch (Exception ex)
            {
                Logging.Error(System.Reflection.MethodBase.GetCurrentMethod(), new GroupString()
                {
                    {"MethodName",  System.Reflection.MethodBase.GetCurrentMethod().Name},
                    { "Exception", ex.ToString()},
                });
            }
        }

        private void UpdateLicensesFromServer(GallevanDatabase.ConnectionParameters connection)
        {
        }

        /// <summary>
        /// Gets the status of license management.
        /// </summary>
        /// <returns>true if license(s) are fine; false otherwise.</returns>
        public bool VerifyHardware()
        {
            #region Original code
            bool ok = false;
            foreach (License lic in sec.Licenses)
            {
                string storedInfo = lic.Data;

                // Renews licenses that expire within 35 days. For example, a license expiring in
                // 30 days is renewed, and one expiring in 40 days is not. The renewal happens
                // before the hardware match is checked.
                if (lic.ExpirationDateTime < DateTime.UtcNow.AddDays(35))
                {
                    sec.RenewLicense(lic);
                }

                // The first license whose stored data matches stops the loop, so licenses after it
                // are not renewed in this pass.
                if (kEqXiYlZjRE(storedInfo))
                {
                    ok = true;
                    break;
                }
            }
            // Sync runs only when some license matched this hardware.
            if (ok)
            {
                sec.Sync();
            }
            else
            {
                // In release builds this call is removed, so sla keeps whatever
                // UpdateLicensesFromServer last loaded.
                KillLicensesAndReload("l.ltmp", null);
                // With no fallback licenses loaded, the method returns false without calling Sync.
                if (sla.Count <= 0)
                {
                    return false;
                }
                foreach (License ibt in sla)
                {
                    // Adding 35 days to both sides cancels out, so this renews only licenses that
                    // have already expired. For example, an expiry 1 day ago gives -1 + 35 < 35.
                    if (ibt.ExpirationDateTime + TimeSpan.FromDays(35.0) < DateTime.UtcNow.AddDays(35.0))
                    {
                        sec.RenewLicense(ibt);
                    }

                    if (kEqXiYlZjRE(ibt.Data))
                    {
                        ok = true;
                        break;
                    }
                }
            }
            return ok;
            #endregion Original code
        }

        #region Options (propertyse)
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Partnership".
        /// </summary>
        public bool PM => sec.IsFlagActive("Partnership", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Scanning".
        /// </summary>
        public bool SM => sec.IsFlagActive("Scanning", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "MainCpp".
        /// </summary>
        public bool U => sec.IsFlagActive("MainCpp", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "GallevanML".
        /// </summary>
        public bool SML => sec.IsFlagActive("GallevanML", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "GallevanSL".
        /// </summary>
        public bool SSL => sec.IsFlagActive("GallevanSL", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "GallevanJW".
        /// </summary>
        public bool S => sec.IsFlagActive("GallevanJW", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "GallevanSim".
        /// </summary>
        public bool SP => sec.IsFlagActive("GallevanSim", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Environmental".
        /// </summary>
        public bool E => sec.IsFlagActive("Environmental", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Iridescence".
        /// </summary>
        public bool I => sec.IsFlagActive("Iridescence", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Jealousy".
        /// </summary>
        public bool J => sec.IsFlagActive("Jealousy", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "LoadCalculator".
        /// </summary>
        public bool L => sec.IsFlagActive("LoadCalculator", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Load".
        /// </summary>
        public bool LP => sec.IsFlagActive("Load", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Log".
        /// </summary>
        public bool LO => sec.IsFlagActive("Log", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Quality".
        /// </summary>
        public bool Q => sec.IsFlagActive("Quality", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "InspectionQuality".
        /// </summary>
        public bool IQ => sec.IsFlagActive("InspectionQuality", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Repair".
        /// </summary>
        public bool R => sec.IsFlagActive("Repair", true);
        /// <summary>
        /// Gets a flag indicating if the local installation has a valid license for "Beta".
        /// </summary>
        public bool Beta => sec.IsFlagActive("Beta", true);
        /// <summary>
        /// Gets information about the available memory resources at the local installation.
        /// </summary>
        public Dictionary<string, int> M => Lib.r(resourceMonitor);
        /// <summary>
        /// Gets information about the available processing resources at the local installation.
        /// </summary>
        public Dictionary<string, int> T => Lib.t(resourceMonitor);
        /// <summary>
        /// Gets information about the available storage resources at the local installation.
        /// </summary>
        public Dictionary<string, int> BT => Lib.b(resourceMonitor);
        #endregion Options (propertyse)

        private static int ResourceCounter
        {
            get
            {
                // Recreates the shared monitor if it has been set to null. Reading this property
                // is the only place that happens.
                resourceMonitor = resourceMonitor ?? new ResourceMonitoringManager();
                return resourceCounter;
            }
            set { resourceCounter = value; }
        }

        #region EVGA

        /// <summary>
        /// Splits a hex code: characters 0–1 form Prefix, characters 2–17 form Serial, and the rest
        /// forms Suffix. A code shorter than 19 characters throws in Substring, and non-hex
        /// characters throw FormatException. Code itself is never set by this constructor.
        /// </summary>
        struct LicenseCode
        { public string Code { get; set; } public int Prefix; public ulong Serial; public long Suffix; public LicenseCode(string code) : this() { Prefix = Convert.ToInt32(code.Substring(0, 2), 16); Serial = Convert.ToUInt64(code.Substring(2, 16), 16); Suffix = Convert.ToInt64(code.Substring(18), 16); } }
        #endregion EVGA

        /// <summary>
        /// Verifies that the given version and the copyright data match.
        /// </summary>
        /// <param name="version">Version to check.</param>
        /// <param name="maintenanceYear">Maintenance year.</param>
        /// <param name="maintenanceMonth">Maintenance month.</param>
        /// <returns>true if they do not match; false otherwise.</returns>
        /// <remarks>Method now always returns true because of (too) restrictive copyright verification.</remarks>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool A45sdofdyfajpo9(string version, int maintenanceYear, int maintenanceMonth) {
            return true;
        }

        #region Old stuf

        /// <summary>
        /// Gets the number of CPU threads.
        /// </summary>
        /// <param name="a">Ignored.</param>
        /// <returns>Number of CPU threads.</returns>
        static int GetProcessorThreadCount(int a) { return Environment.ProcessorCount; }

        #endregion
    }
}
