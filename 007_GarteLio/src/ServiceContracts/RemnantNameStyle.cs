namespace ServiceContracts
{
	/// <summary>
	/// How remnant IDs are formed from their parent slab's ID.
	/// </summary>
	public enum RemnantNameStyle
	{
	}
}
