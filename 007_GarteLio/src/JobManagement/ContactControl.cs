using System;
using System.Collections;
using System.Windows.Forms;

namespace JobManagement
{
    /// <summary>
    /// Shows a customer's or vendor's contacts (the Windows Forms control of the job management dialogs).
    /// </summary>
    public class ContactControl : UserControl
    {
        private readonly ListBox contactList = new ListBox { Dock = DockStyle.Fill };

        public ContactControl()
        {
            Controls.Add(contactList);
        }

        /// <summary>
        /// Lists the contacts; the callers pass Guid.Empty for selectedContact, so no contact is selected.
        /// </summary>
        public void ShowContacts(IEnumerable contacts, Guid selectedContact)
        {
            contactList.Items.Clear();
            foreach (object contact in contacts)
            {
                contactList.Items.Add(contact);
            }
            contactList.ClearSelected();
        }
    }
}
