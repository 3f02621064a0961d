using System.Linq;
namespace ServiceContracts
{
	/// <summary>
	/// A template record built for a template slab (GarteLio.DatabaseSlab): the slab's row, and
	/// whether that row is stored.
	/// </summary>
	public partial class Template
	{
		/// <summary>
		/// Copies the slab's row; DatabaseID is the stored row's Template number, 0 when the
		/// database holds no row of that slab.
		/// </summary>
		public Template(GarteLio.DatabaseSlab slab, GallevanDBDataContext database)
		{
			Slab = slab;
			Template row = slab.Row;
			SlabID = row.SlabID;
			Name = row.Name;
			Type = row.Type;
			Material = row.Material;
			Manufacturer = row.Manufacturer;
			Product = row.Product;
			ThicknessNominal = row.ThicknessNominal;
			Template1 = row.Template1;
			Template stored = database.Templates.FirstOrDefault(template => template.SlabID == row.SlabID);
			DatabaseID = stored == null ? 0 : stored.Template1;
		}

		public GarteLio.DatabaseSlab Slab { get; private set; }

		public int DatabaseID { get; private set; }
	}
}
