using System;
using System.Windows.Forms;

namespace SSAdmin
{
	/// <summary>
	/// The roles tab's button that opens the view filter type form.
	/// </summary>
	public partial class SSAdminMainForm
	{
		private Button butViewType;

		partial void AddViewTypeButton()
		{
			this.butViewType = new Button();
			this.butViewType.Dock = DockStyle.Bottom;
			this.butViewType.Text = "View Filter Type...";
			this.butViewType.Click += new EventHandler(this.butViewType_Click);
			this.pageRoles.Controls.Add(this.butViewType);
		}

		private void butViewType_Click(object sender, EventArgs e)
		{
			using (ViewTypeForm form = new ViewTypeForm())
			{
				form.ShowDialog(this);
			}
		}
	}
}
