/*
 * Wraps a BasicLocation as attributed geometry; each constructor hands its location, optional
 * attribute dictionary or array, or an existing geometry to the AttributedGeometry base.
 */
using System;
using System.Collections.Generic;
using PririRen;
using GarviZo;

namespace ObveRex
{
    [Serializable]
    public class Point : AttributedGeometry<BasicLocation>, IBasicGeometry
    {
		/// <summary>
		/// Callers get null for any length, including zero or negative, so they must check the
		/// result before using it.
		/// </summary>
		public override IBasicGeometry BuildWithLength(double length)
        {
            return null;
        }

		public Point() { }
        public Point(BasicLocation p) : base(p) { }
		public Point(BasicLocation p, Dictionary<string, object> attributes) : base(p, attributes) { }
		public Point(BasicLocation p, Object[] attributes) : base(p, attributes) { }
		public Point(AttributedGeometry<BasicLocation> g) : base(g) { }
    }
}
