namespace ServiceContracts
{
	/// <summary>
	/// NSB hands its argument back unchanged.
	/// </summary>
	internal static class Utils
	{
		public static string NSB(string value)
		{
			return value;
		}
	}
}
