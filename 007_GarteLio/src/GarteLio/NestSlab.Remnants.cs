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
    /// A slab is laid out in the remnant list.
    /// </summary>
    public partial class NestSlab : IBoundingBox
    {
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
