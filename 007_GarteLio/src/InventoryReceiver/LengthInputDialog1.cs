using System.Windows.Forms;

namespace InventoryReceiver
{
    /// <summary>
    /// Asks for one line of text (the purchase order number the receiver loads or exports).
    /// </summary>
    public class LengthInputDialog1 : Form
    {
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Top };

        public LengthInputDialog1()
        {
            Text = "Purchase Order";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(280, 60);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Controls.Add(ok);
            Controls.Add(cancel);
            Controls.Add(textBox);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The text entered.
        /// </summary>
        public string Length => textBox.Text;
    }
}
