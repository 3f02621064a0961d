using System.Text;

namespace ZENTAREN {
	public partial class GenericGCodeFile {
		/// <summary>
		/// The G-code written so far.
		/// </summary>
		StringBuilder Output = new StringBuilder();
	}
}
