using System.Data.OleDb;
using FENDETO;
using PririRen;
using NGHelper;

namespace ZENTAREN {
	public partial class GenericGCodeFile {

	}
}
