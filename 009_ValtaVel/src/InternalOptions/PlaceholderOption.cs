/*
 * Internal enum with one member, None, whose value is zero.
 */
namespace InternalOptions
{
	internal enum PlaceholderOption
	{
		None
	}
}
