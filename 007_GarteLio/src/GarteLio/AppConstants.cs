using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteLio
{
    /// <summary>
    /// Values shared across the application.
    /// </summary>
    public static class AppConstants
    {
        private static Dictionary<Guid, GallevanDatabase.ContactInfo> _contactEntries;

        /// <summary>
        /// The contact records by ContactInfoID, read from the database on first use.
        /// </summary>
        public static Dictionary<Guid, GallevanDatabase.ContactInfo> contactEntries
        {
            get
            {
                if (_contactEntries == null)
                {
                    using (var db = new GallevanDatabase.GallevanDBDataContext())
                    {
                        _contactEntries = db.ContactInfoes.ToDictionary(contact => contact.ContactInfoID);
                    }
                }
                return _contactEntries;
            }
        }
    }
}
