using System.Windows;

namespace UpdateUtilization
{
    /// <summary>
    /// Outputs the Not value of the specified binding.
    /// </summary>
    public class BooleanNotConverter : BooleanConverter<string> {
		/// <summary>
		/// The reversed "False", "True" order is what makes this output the Not value.
		/// </summary>
		public BooleanNotConverter()
			: base("False", "True") { }
	}
}
