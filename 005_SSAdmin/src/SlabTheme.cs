using System.Drawing;

namespace SSAdmin
{
	/// <summary>
	/// The colours the administration screens share.
	/// </summary>
	public static class SlabTheme
	{
		public static readonly Color White = Color.White;
		public static readonly Color Red = Color.Red;
		public static readonly Color DarkGray = Color.DarkGray;
	}
}
