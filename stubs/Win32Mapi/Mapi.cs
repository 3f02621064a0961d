// Stands in for the Win32Mapi simple-MAPI wrapper, not served here: the e-mail object and the sender. There is no MAPI
// mail client here: every send answers MAPI_E_FAILURE (2) and nothing is sent.
using System.Collections.Generic;

namespace Win32Mapi
{
    public class MailMessage
    {
        public string Subject { get; set; } = string.Empty;

        public string Text { get; set; } = string.Empty;
    }

    public class Email
    {
        public Email(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; }

        public string Address { get; }

        public List<string> To { get; } = new List<string>();

        public List<string> Cc { get; } = new List<string>();

        public List<string> Bcc { get; } = new List<string>();

        public List<string> Files { get; } = new List<string>();

        public List<string> Attachments { get; } = new List<string>();

        public MailMessage Message { get; } = new MailMessage();
    }

    public class SimpleMapi
    {
        public SimpleMapi SetLogonPopup() => this;

        public SimpleMapi SetLogonDirect() => this;

        public SimpleMapi SetRecipient(Email email) => this;

        /// <summary>Always MAPI_E_FAILURE: no mail client here.</summary>
        public int Send(Email email) => 2;
    }
}
