using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// A stone a manufacturer offers in a material, by its rock name; SSAdmin's description editor
    /// reads the complete, unbroken ones as the descriptions slabs may take.
    /// </summary>
    [Table("Slabtribute_ManufacturersChoices")]
    public class Slabtribute_ManufacturersChoice
    {
        [Key]
        public int ChoiceID { get; set; }

        public int MaterialID { get; set; }

        public int ManufacturerID { get; set; }

        [StringLength(64)]
        public string RockName { get; set; }

        public bool Broken { get; set; }

        public bool IsComplete { get; set; }

        [ForeignKey(nameof(MaterialID))]
        public virtual Slabtribute_Material Slabtribute_Material { get; set; }

        [ForeignKey(nameof(ManufacturerID))]
        public virtual Slabtribute_Manufacturer Slabtribute_Manufacturer { get; set; }
    }

    [Table("Slabtribute_Materials")]
    public class Slabtribute_Material
    {
        [Key]
        public int MaterialID { get; set; }

        [StringLength(64)]
        public string Name { get; set; }
    }

    [Table("Slabtribute_Manufacturers")]
    public class Slabtribute_Manufacturer
    {
        [Key]
        public int ManufacturerID { get; set; }

        [StringLength(64)]
        public string Name { get; set; }
    }
}
