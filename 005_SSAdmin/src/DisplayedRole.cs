using System;

using ServiceContracts;

namespace SSAdmin
{
    /// <summary>
    /// Wraps a GetRolesResult for list display; IComparable makes the items sortable.
    /// </summary>
    public class DisplayedRole : IComparable
    {
        //
        //  Member variables
        //
        private string m_name = "";
        /// <summary>
        /// Name and Description start as empty strings, so ToString never returns null unless null
        /// is assigned.
        /// </summary>
        private string m_description = "";

        //
        //  Public properties
        //
        public string Name
        {
            set { m_name = value; }
            get { return m_name; }
        }

        public string Description
        {
            set { m_description = value; }
            get { return m_description; }
        }

        /// <summary>
        /// Lists and combo boxes show the role by its name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// SQL Server's fixed database roles (db_owner, db_datareader...).
        /// </summary>
        public bool IsSystemRole
        {
            get
            {
                return this.Name.StartsWith("db_", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The role every database user belongs to.
        /// </summary>
        public bool IsPublicRole
        {
            get
            {
                return string.Equals(this.Name, "public", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// A role of the program's own: neither fixed nor public.
        /// </summary>
        public bool IsGallevanRole
        {
            get
            {
                return !this.IsSystemRole && !this.IsPublicRole;
            }
        }

        //
        //  Construction
        //
        public DisplayedRole(GetRolesResult dbrole)
        {
            this.Name = dbrole.Name;
            this.Description = dbrole.Description ?? "";
        }

        //
        //  IComparable implementation
        //
        public int CompareTo(Object obj)
        {
            // Roles sort by name, ignoring case.
            return string.Compare(this.Name, (obj as DisplayedRole)?.Name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
