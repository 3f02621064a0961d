using System;
using System.Collections;
using System.Collections.Generic;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A triangle p0, p1, p2; its front side is the one its normal points to (counterclockwise order).
    /// </summary>
    [Serializable]
    public class BasicTriangle : IEnumerable<BasicPoint>
    {
        public BasicPoint p0;
        public BasicPoint p1;
        public BasicPoint p2;

        public BasicTriangle(BasicPoint p0, BasicPoint p1, BasicPoint p2)
        {
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
        }

        /// <summary>
        /// copy makes the triangle hold its own copies of the points rather than share them.
        /// </summary>
        public BasicTriangle(BasicPoint p0, BasicPoint p1, BasicPoint p2, bool copy)
            : this(copy ? p0.Clone() : p0, copy ? p1.Clone() : p1, copy ? p2.Clone() : p2) { }

        /// <summary>
        /// The corners p0, p1, p2.
        /// </summary>
        public IEnumerator<BasicPoint> GetEnumerator()
        {
            yield return p0;
            yield return p1;
            yield return p2;
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
