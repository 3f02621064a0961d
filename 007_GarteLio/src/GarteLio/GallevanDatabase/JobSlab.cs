using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Links one slab to one job item through JobItemUID and SlabUID, with navigation properties to
    /// both.
    /// </summary>
    public class JobSlab
    {
        public Guid JobSlabID { get; set; }
        public Guid JobItemUID { get; set; }
        public Guid SlabUID { get;  set; }
        
        [StringLength(128)]
        public string Location { get; set; }

        /// <summary>
        /// Not stored in the database, so every loaded instance starts with a fresh default vector.
        /// </summary>
        [NotMapped]
        public GarviZo.BasicVector OriginShift { get; set; } = new GarviZo.BasicVector();

        [StringLength(10)]
        public string Color { get; set; }

        public virtual JobItem JobItem { get; set; }
        public virtual Slab Slab { get; set; }

        /// <summary>
        /// Where the job item's layout starts on the slab.
        /// </summary>
        [NotMapped]
        public double X { get { return OriginShift.x; } }
        [NotMapped]
        public double Y { get { return OriginShift.y; } }

        /// <summary>
        /// The turn of the job item's layout on the slab: the slab's usable rotation about Z.
        /// </summary>
        public GarviZo.BasicMatrix Rotation()
        {
            return GarviZo.BasicMatrix.CreateAngleAxis(Slab?.UsableRotation ?? new GarviZo.Angle(0), 0, 0, 1);
        }

        /// <summary>
        /// This returns the same navigation object as Slab, typed as object.
        /// </summary>
        public object DSlab => Slab;
    }
}
