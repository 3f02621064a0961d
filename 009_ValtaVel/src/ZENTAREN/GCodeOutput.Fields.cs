using System.Data.OleDb;
using FENDETO;
using PririRen;

namespace ZENTAREN {
	public partial class GenericGCodeFile {

	}
}
