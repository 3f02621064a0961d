namespace GarteLio
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using GarteLio.Slabtributes;

    /// <summary>
    /// A template slab: one row of dbo.Templates (ServiceContracts.Template) with the slabtribute
    /// choices and the image the template screens give it.
    /// </summary>
    public class DatabaseSlab
    {
        /// <summary>
        /// One slabtribute choice given to the template, with the value stored for it and the
        /// value shown.
        /// </summary>
        public class SlabtributeChoice
        {
            public Guid UniqueID { get; set; }

            public SlabtributeDef Definition { get; set; }

            public double Value { get; set; }

            public double DisplayValue { get; set; }

            public object Tag { get; set; }
        }

        private readonly ServiceContracts.Template row;

        public DatabaseSlab() : this(new ServiceContracts.Template())
        {
        }

        public DatabaseSlab(ServiceContracts.Template row)
        {
            this.row = row;
        }

        /// <summary>
        /// A template of that kind and material, of the given size (0 for none).
        /// </summary>
        public DatabaseSlab(string templateKind, string material, int width, int length) : this()
        {
            row.Type = templateKind;
            row.Material = material;
            row.WidthActual = width;
            row.LengthActual = length;
        }

        public ServiceContracts.Template Row => row;

        public Guid SlabID => row.SlabID;

        public string TemplateName => row.Name;

        public string Name => row.Name;

        /// <summary>
        /// The template's kind ("Main", "Alt", ...), its row's Type.
        /// </summary>
        public string TemplateKind => row.Type;

        /// <summary>
        /// The template's number within its kind, its row's Template column.
        /// </summary>
        public int TemplateOrder => row.Template1;

        public string Material => row.Material;

        public string Manufacturer => row.Manufacturer;

        public string Product => row.Product;

        public string Thickness => row.ThicknessNominal;

        /// <summary>
        /// Who sells the slab; dbo.Templates holds no vendor, so it is set by the screen that knows it.
        /// </summary>
        public string Vendor { get; set; }

        public Bitmap TemplateImage { get; private set; }

        public List<SlabtributeChoice> TributeChoices { get; } = new List<SlabtributeChoice>();

        public List<SlabtributeData> SlabtributeData { get; } = new List<SlabtributeData>();

        /// <summary>
        /// Every template stored in the database.
        /// </summary>
        public List<DatabaseSlab> SelectTemplates(ServiceContracts.GallevanDBDataContext database)
        {
            return database.Templates.ToList().Select(template => new DatabaseSlab(template)).ToList();
        }

        /// <summary>
        /// Starts the template over: no choices, no slabtributes, no image.
        /// </summary>
        public void PopulateDefaultsAndFormulas()
        {
            TributeChoices.Clear();
            SlabtributeData.Clear();
            TemplateImage = null;
        }

        public void ReloadTemplateFromImage(Bitmap image)
        {
            TemplateImage = image;
        }

        /// <summary>
        /// Gives the template that choice of the definition; a choice it already has is replaced.
        /// </summary>
        public void AddSlabTributeChoice(SlabtributeDef definition, GarteLio.SlabtributeChoice choice, double value, double displayValue, object tag)
        {
            TributeChoices.RemoveAll(given => given.UniqueID == choice.UniqueID);
            TributeChoices.Add(new SlabtributeChoice { UniqueID = choice.UniqueID, Definition = definition, Value = value, DisplayValue = displayValue, Tag = tag });
        }
    }
}
