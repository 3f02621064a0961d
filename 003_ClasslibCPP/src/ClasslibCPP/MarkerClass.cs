/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace ClasslibCPP
{
	public class MarkerClass
	{
		public MarkerClass()
		{
		}
	}
}
