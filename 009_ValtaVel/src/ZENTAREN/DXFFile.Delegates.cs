using PririRen;

namespace ZENTAREN
{
	public partial class DXFFile
	{
		/// <summary>
		/// One geometry read from the file.
		/// </summary>
		public delegate void GeometryDelegate(IBasicGeometry geometry);

		/// <summary>
		/// The extended data of one entity read from the file (see GetEntityData).
		/// </summary>
		public delegate void DataDelegate(object[] data);
	}
}
