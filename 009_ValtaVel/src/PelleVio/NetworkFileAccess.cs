using System;
using System.Runtime.InteropServices;

namespace PelleVio
{
    /// <summary>
    /// Connects to a network share (\\server\share) with a user name and password, so its files
    /// can then be reached through System.IO, and drops the connection when disposed.
    /// </summary>
    public sealed class NetworkFileAccess : IDisposable
    {
        private readonly string networkPath;
        private bool connected;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType = 1; // RESOURCETYPE_DISK
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        public NetworkFileAccess(string networkPath, string username, string password)
        {
            this.networkPath = networkPath;
            connected = WNetAddConnection2(new NETRESOURCE { lpRemoteName = networkPath }, password, username, 0) == 0;
        }

        public void Dispose()
        {
            if (connected)
            {
                WNetCancelConnection2(networkPath, 0, true);
                connected = false;
            }
        }
    }
}
