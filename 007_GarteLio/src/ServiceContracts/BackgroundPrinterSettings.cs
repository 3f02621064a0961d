namespace ServiceContracts
{
	/// <summary>
	/// The printer settings the database keeps for background label printing.
	/// </summary>
	public class BackgroundPrinterSettings
	{
	}
}
