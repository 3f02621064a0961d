using System.Windows.Forms;

namespace PelleVio
{
    /// <summary>
    /// A message window: the constructor shows the text under the caption with the buttons of the
    /// given type, and returns once the user has closed it.
    /// </summary>
    public class MessageForm : Form
    {
        public enum mftMessageBoxType
        {
            OK
        }

        public MessageForm(Form owner, string text, string caption, mftMessageBoxType type)
        {
            Text = caption;
            StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            Label label = new Label { Text = text, AutoSize = true, MaximumSize = new System.Drawing.Size(600, 0), Dock = DockStyle.Top };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
            ShowDialog(owner);
        }

        /// <summary>
        /// Shows the text in a message window owned by the first live form.
        /// </summary>
        public static void Show(string text)
        {
            new MessageForm(GetFirstLiveForm(), text, "", mftMessageBoxType.OK);
        }

        /// <summary>
        /// The first open form that is not disposed, to own a message; null when there is none.
        /// </summary>
        public static Form GetFirstLiveForm()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (!form.IsDisposed)
                {
                    return form;
                }
            }
            return null;
        }
    }
}
