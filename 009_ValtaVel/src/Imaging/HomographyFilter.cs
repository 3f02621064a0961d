namespace Imaging
{
	public static partial class HomographyFilter
	{
		/// <summary>
		/// Progress report of a warp, in percent.
		/// </summary>
		public delegate void UpdateStatus(int progress);
	}
}
