using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace SSAdmin
{
	internal static partial class WpfTabHost
	{
		public static void ShowScriptHooks(TabPage page)
		{
			page.Controls.Add(new ElementHost() { Dock = DockStyle.Fill, Child = new ScriptHooksTab() });
		}
	}
}
