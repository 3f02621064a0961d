using GarviZo;

namespace SSAdmin.Converters
{
	/// <summary>
	/// Text helpers of the converters.
	/// </summary>
	public static class ConvertExtensions
	{
		/// <summary>
		/// The text, or the fallback when there is none.
		/// </summary>
		public static string IfEmpty(this string text, string fallback) => string.IsNullOrEmpty(text) ? fallback : text;

		/// <summary>
		/// A slab thickness in millimetres as the user's units show it; empty when unknown.
		/// </summary>
		public static string SlabDemensions(this double? millimeters) => millimeters.HasValue ? new Measurement(millimeters.Value, UnitSelection.Millimeter).DisplayString : string.Empty;
	}
}
