using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using FENDETOSecurity;
using PelleVio;

namespace GarteLio
{
    /// <summary>
    /// The checks of the licence manager. Each one asks the dongle or the database and grants nothing
    /// without them: no key, date, file or setting passes in their place.
    /// </summary>
    public partial class GallevanL
    {
        /// <summary>
        /// The dongle check that comes before any workstation data is sent or licences counted: it passes
        /// only when the dongle is there and holds a licence.
        /// </summary>
        private static bool yZlXiyZofti(Security hasp, string contact)
        {
            return hasp != null && hasp.Licenses.Count > 0;
        }

        /// <summary>
        /// Counts the licences the database holds that are in force today.
        /// </summary>
        private static int nHRXiDMCBYs(GallevanDatabase.GallevanDBDataContext db, string contact)
        {
            DateTime today = DateTime.Today;
            return db.Licenses.Count(l => (l.StartDate == null || l.StartDate <= today) && (l.EndDate == null || l.EndDate >= today));
        }

        /// <summary>
        /// True when the licence data names this workstation: it holds the address of the first Ethernet
        /// adapter that is up, as SendWorkstationInfo records it.
        /// </summary>
        private static bool kEqXiYlZjRE(string storedInfo)
        {
            string mac = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet && n.OperationalStatus == OperationalStatus.Up)
                .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault();
            return !string.IsNullOrEmpty(storedInfo) && !string.IsNullOrEmpty(mac) && storedInfo.Contains(mac);
        }

        /// <summary>
        /// Reads workstation properties through WMI.
        /// </summary>
        private static class XSmI
        {
            public const string KQlNcZBu1 = @"root\CIMV2";

            /// <summary>
            /// Each instance of the class gives its properties as name, separator, value, joined by ';'.
            /// </summary>
            public static string TsO(string scope, string className, string[] properties, char separator = ':')
            {
                List<string> values = new List<string>();
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, "SELECT " + string.Join(",", properties) + " FROM " + className))
                {
                    foreach (ManagementBaseObject item in searcher.Get())
                    {
                        values.AddRange(properties.Select(p => p + separator + item[p]));
                    }
                }
                return string.Join(";", values);
            }
        }

        /// <summary>
        /// The resources of this workstation, as GallevanL.M, T and BT give them.
        /// </summary>
        private static class Lib
        {
            /// <summary>Memory in megabytes: available and total physical memory.</summary>
            public static Dictionary<string, int> r(ResourceMonitoringManager monitor)
            {
                Microsoft.VisualBasic.Devices.ComputerInfo info = new Microsoft.VisualBasic.Devices.Computer().Info;
                return new Dictionary<string, int>
                {
                    { "Available", (int)(info.AvailablePhysicalMemory >> 20) },
                    { "Total", (int)(info.TotalPhysicalMemory >> 20) },
                };
            }

            /// <summary>Processing: the number of CPU threads.</summary>
            public static Dictionary<string, int> t(ResourceMonitoringManager monitor)
            {
                return new Dictionary<string, int> { { "Threads", GetProcessorThreadCount(0) } };
            }

            /// <summary>Storage: free gigabytes on each ready drive.</summary>
            public static Dictionary<string, int> b(ResourceMonitoringManager monitor)
            {
                return DriveInfo.GetDrives().Where(d => d.IsReady).ToDictionary(d => d.Name, d => (int)(d.AvailableFreeSpace >> 30));
            }
        }
    }
}
