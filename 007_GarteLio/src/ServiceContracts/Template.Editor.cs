using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GarteLio.Slabtributes;

namespace ServiceContracts
{
	/// <summary>
	/// The kinds of object a record can stand for.
	/// </summary>
	public enum EnumObjectType
	{
		Template = 1,
	}

	/// <summary>
	/// What the slab template editor reads and writes of a template. Description, TypeID and
	/// TemplateImage have no column in dbo.Templates: they are kept in memory only.
	/// </summary>
	public partial class Template
	{
		public string Description { get; set; }

		public int TypeID { get; set; }

		public System.Data.Linq.Binary TemplateImage { get; set; }

		/// <summary>
		/// The template's key: its slab's.
		/// </summary>
		public System.Guid TemplateID => SlabID;
	}

	/// <summary>
	/// A template with its gallery icon, as the template editor loads it by name.
	/// </summary>
	public class SlabTemplate
	{
		public SlabTemplate(Template row)
		{
			Row = row;
			if (row.TemplateImage != null)
			{
				using (MemoryStream stream = new MemoryStream(row.TemplateImage.ToArray()))
					GalleryIcon = new Bitmap(new Bitmap(stream));
			}
		}

		public Template Row { get; private set; }

		public Bitmap GalleryIcon { get; private set; }

		public static implicit operator Template(SlabTemplate template) => template?.Row;
	}

	public partial class GallevanDBDataContext
	{
		/// <summary>
		/// The stored templates, in their order.
		/// </summary>
		public List<Template> ListOfEditableTemplates => Templates.OrderBy(template => template.Template1).ToList();
	}

	/// <summary>
	/// The template editor's look-ups of stored templates.
	/// </summary>
	public static class Database
	{
		/// <summary>
		/// The stored template of that name, or null.
		/// </summary>
		public static SlabTemplate GetSlabTemplateByName(GallevanDBDataContext database, string name)
		{
			Template row = database.Templates.FirstOrDefault(template => template.Name == name);
			return row == null ? null : new SlabTemplate(row);
		}

		/// <summary>
		/// The template row's values as slabtributes, one for each definition whose name (without
		/// spaces) is a column holding a value; null when none does.
		/// </summary>
		public static List<SlabtributeData> DeserializeSlabtributeDataFromTemplate(GallevanDBDataContext database, Template template)
		{
			List<SlabtributeData> data = new List<SlabtributeData>();
			foreach (SlabtributeDef def in database.GetCachedSlabtributeDefs())
			{
				object value = typeof(Template).GetProperty(def.Name.Replace(" ", ""))?.GetValue(template);
				if (value != null && !(value is System.Data.Linq.Binary))
					data.Add(new SlabtributeText(def.Name, value.ToString(), def.ReadOnly, def.Custom));
			}
			return data.Count == 0 ? null : data;
		}
	}
}
