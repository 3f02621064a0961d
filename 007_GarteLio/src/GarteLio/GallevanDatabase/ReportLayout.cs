using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// A stored report layout (the report definition's XML) the report viewer window shows in
    /// place of the default report file; IsDeleted marks a soft-deleted one.
    /// </summary>
    [Table("ReportLayouts")]
    public class ReportLayout
    {
        public Guid ID { get; set; }

        public string Layout { get; set; }

        public bool? IsDeleted { get; set; }
    }

    public partial class GallevanDBDataContext
    {
        public virtual DbSet<ReportLayout> ReportLayouts { get; set; }
    }
}
