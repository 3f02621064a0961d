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
        /// IsSystemRole, IsPublicRole and IsGallevanRole are all always false.
        /// </summary>
        public bool IsSystemRole
        {
            get
            {
                return false;
            }
        }

        public bool IsPublicRole
        {
            get
            {
                return false;
            }
        }

        public bool IsGallevanRole
        {
            get
            {
                return false;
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
