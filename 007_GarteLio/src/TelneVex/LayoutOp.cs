using System.Collections.Generic;
using GarteLio;

namespace TelneVex
{
    /// <summary>
    /// The layout's operations on its shape lists; Remnants holds the slabs the remnant panel works on.
    /// </summary>
    public static class LayoutOp
    {
        public static readonly ShapeSet Remnants = new ShapeSet();

        public class ShapeSet
        {
            public List<IBoundingBox> shapeList = new List<IBoundingBox>();
        }
    }
}
