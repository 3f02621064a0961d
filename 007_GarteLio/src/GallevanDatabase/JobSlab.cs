/*
 * Entity that links a job item to a slab, with a location and a colour whose lengths are capped
 * for storage. OriginShift is excluded from mapping, so it is never persisted, and DSlab returns
 * the Slab navigation typed as object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GarviZo;
using GarteLio.GallevanDatabase;

namespace GallevanDatabase;

public class JobSlab
{
    public Guid JobSlabID { get; set; }
    public Guid JobItemUID { get; set; }
    public Guid SlabUID { get; set; }
    [StringLength(128)]
    public string Location { get; set; }
    [NotMapped]
    public BasicVector OriginShift { get; set; }
    [StringLength(10)]
    public string Color { get; set; }
    public virtual JobItem JobItem { get; set; }
    
    public virtual Slab Slab { get; set; }
    
    public object DSlab => Slab;
}
