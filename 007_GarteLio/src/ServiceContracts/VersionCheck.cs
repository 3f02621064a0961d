namespace ServiceContracts
{
	/// <summary>
	/// How a database's version compares with the one this program expects.
	/// </summary>
	public enum VersionCheck
	{
		DBVersionTooLow,
		DBVersionOK,
		DBVersionHigh
	}
}
