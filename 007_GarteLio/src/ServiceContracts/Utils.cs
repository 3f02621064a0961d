namespace ServiceContracts
{
	/// <summary>
	/// Only what the callers need to build: NSB hands its argument back unchanged and decodes
	/// nothing.
	/// </summary>
	internal static class Utils
	{
		public static string NSB(string value)
		{
			return value;
		}
	}
}
