// Stands in for the HASP licence dongle library behind FENDETOSecurity.Security, not served here. There is no dongle:
// every login is refused, no licence is ever held, every feature flag is off and nothing can be encrypted with the
// dongle's key. No setting, date, file or key makes it pass.
using System;
using System.Collections.Generic;
using System.IO;

namespace FENDETOSecurity
{
    public class NoDongleException : InvalidOperationException
    {
        public NoDongleException() : base("No licence dongle was found.") { }
    }

    public class License
    {
        public string Data { get; set; }

        public DateTime ExpirationDateTime { get; set; }
    }

    public class FENDETOLicensePack
    {
        public List<License> Licenses { get; } = new List<License>();
    }

    /// <summary>Reads licence packs. Without the dongle no licence in a pack can be verified, so every pack read is empty.</summary>
    public class XmlLicensePackSerializer
    {
        public FENDETOLicensePack Load(string file) => new FENDETOLicensePack();

        public FENDETOLicensePack LoadFromStream(Stream stream) => new FENDETOLicensePack();
    }

    public class Security
    {
        private readonly List<License> licenses = new List<License>();

        /// <summary>Always false: there is no dongle to log in to.</summary>
        public bool Login(string application, string contact, int behaviour) => false;

        /// <summary>Always empty: no licence is held without the dongle.</summary>
        public IReadOnlyList<License> Licenses => licenses;

        /// <summary>Always false: nothing is renewed without the dongle.</summary>
        public bool RenewLicense(License license) => false;

        public void Sync() { }

        /// <summary>Refused: the time comes from the dongle's own clock, and there is no dongle.</summary>
        public DateTime secDateTimeNow => throw new NoDongleException();

        /// <summary>Always false, whatever the default: no feature is on without the dongle.</summary>
        public bool IsFlagActive(string name, bool defaultValue) => false;

        /// <summary>Refused: the dongle's key is not here.</summary>
        public string Encrypt(string value) => throw new NoDongleException();
    }
}

namespace NWDSecurity
{
    /// <summary>The same dongle under its other name: it finds no dongle either.</summary>
    public class Security : FENDETOSecurity.Security { }
}
