using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// One named setting of the database (GetSetting and SetSetting of the context).
    /// </summary>
    [Table("Settings")]
    public class Setting
    {
        [Key, StringLength(128)]
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
