using System;
using System.Collections.Generic;

namespace GarteLio
{
    /// <summary>
    /// A shape laid out in a layout's shape lists (the remnant list of LayoutOp).
    /// </summary>
    public interface IBoundingBox
    {
    }

    /// <summary>
    /// The slab's identity and the contours drawn on it (its outline and its remnants), as the
    /// remnant panel saves them.
    /// </summary>
    public partial class NestSlab : IBoundingBox
    {
        public Guid Guid { get; set; }

        public List<NestContour> ContourList { get; } = new List<NestContour>();
    }

    public partial class NestContour
    {
        /// <summary>
        /// The slab's own outline (type "Slab") is its outer contour; remnants drawn on the slab are not.
        /// </summary>
        public bool IsOuterContour
        {
            get { return type == "Slab"; }
        }
    }
}
