/*
 * Holds triangles as three public corner fields and gives the geometry that rendering code asks of
 * them: edges, centroid, a unit normal, area, a degeneracy test, corner-order reversal and
 * transforms. TexturedTriangle corners carry a position P plus texture coordinates, while
 * ColoredTriangle offers only a normal and a matrix product. Both normals normalise the product of
 * the edge vectors from p0 to p1 and from p0 to p2. IsDegenerate, which Area checks first, tests
 * that normal for zero length.
 */
using GarviZo;
using System;
using System.Linq;
using System.Text;

namespace ValtaVel
{
	public class TexturedTriangle
	{
        // All properties are public because this is a "Plain Old CLR Object" aka POCO

        // Assume Counter-Clockwise (C-C)
        public TexturedPoint p0, p1, p2;

		/// <summary>
		/// Keeps the given corner objects themselves, not copies, so a later change to tp0, tp1 or
		/// tp2 also changes this triangle.
		/// </summary>
		public TexturedTriangle(TexturedPoint tp0, TexturedPoint tp1, TexturedPoint tp2)
		{
            p0 = tp0;
            p1 = tp1;
            p2 = tp2;
		}

        /// <summary>
        /// Builds an untextured copy of the geometry, with the texture coordinates of each corner
        /// set to zero.
        /// </summary>
        public TexturedTriangle(PririRen.BasicTriangle t)
        {
            p0 = new TexturedPoint(t.p0, 0.0, 0.0);
            p1 = new TexturedPoint(t.p1, 0.0, 0.0);
            p2 = new TexturedPoint(t.p2, 0.0, 0.0);
        }

        /// <summary>
        /// Clones every corner, so the copy can be transformed without moving t's points.
        /// </summary>
        public TexturedTriangle(TexturedTriangle t)
        {
            p0 = t.p0.Clone() as TexturedPoint;
            p1 = t.p1.Clone() as TexturedPoint;
            p2 = t.p2.Clone() as TexturedPoint;
        }

        public static explicit operator PririRen.BasicTriangle(TexturedTriangle t)
        {
            return new PririRen.BasicTriangle(t.p0, t.p1, t.p2);
        }

        public PririRen.BasicLine l01()
        {
            return new PririRen.BasicLine(p0, p1);
        }

        public PririRen.BasicLine l02()
        {
            return new PririRen.BasicLine(p0, p2);
        }

        public PririRen.BasicLine l12()
        {
            return new PririRen.BasicLine(p1, p2);
        }

        public BasicPoint Centroid()
        {
            return new BasicPoint((p0.P.x + p1.P.x + p2.P.x) / 3, (p0.P.y + p1.P.y + p2.P.y) / 3, (p0.P.z + p1.P.z + p2.P.z) / 3);
        }

        public bool IsDegenerate()
        {
            BasicVector n = Normal();
            return n.Length == 0;
        }

        /// <summary>
        /// Area is half of base times height, with edge p0–p1 as the base and p2's distance from
        /// that line as the height. A base of 4 and a distance of 3 give 6. Degenerate triangles
        /// return 0 without measuring.
        /// </summary>
        public double Area()
        {
            if (IsDegenerate())
                return 0.0;
            else
            {
                PririRen.BasicLine l01 = new PririRen.BasicLine(p0, p1);
                double d01 = l01.Length;
                double d2n = l01.DistanceTo(p2);
                return d01 * d2n / 2.0;
            }
        }

        public BasicVector Normal()
        {
            BasicVector v01 = new BasicVector(p0.P, p1.P);
            BasicVector v0n = new BasicVector(p0.P, p2.P);

            return (v01 * v0n).Normalized();
        }

        /// <summary>
        /// Swaps only p0 and p2, turning the order p0, p1, p2 into p2, p1, p0 and so reversing the
        /// direction the corners run, while p1 keeps its place.
        /// </summary>
        public void Reverse()
        {
            TexturedPoint v = p0;
            p0 = p2;
            p2 = v;
        }

        /// <summary>
        /// Moves every corner in place, so corners shared by reference through the first
        /// constructor also move for their other holders.
        /// </summary>
        public void Transform(ref BasicMatrix m)
        {
            p0.Transform(ref m);
            p1.Transform(ref m);
            p2.Transform(ref m);
        }

        public void Transform(double uOffset, double vOffset)
        {
            p0.Transform(uOffset, vOffset);
            p1.Transform(uOffset, vOffset);
            p2.Transform(uOffset, vOffset);
        }

        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            b.Append("TexturedTriangle (");
            b.Append(p0);
            b.Append(", ");
            b.Append(p1);
            b.Append(", ");
            b.Append(p2);
            b.Append(")");

            return b.ToString();
        }
    }

    public class ColoredTriangle
    {
        // All properties are public because this is a "Plain Old CLR Object" aka POCO
        public ColoredPoint p0;
        public ColoredPoint p1;
        public ColoredPoint p2;

        // Assume Counter-Clockwise (C-C)
        public ColoredTriangle(ColoredPoint cp0, ColoredPoint cp1, ColoredPoint cp2)
		{
            p0 = cp0;
            p1 = cp1;
            p2 = cp2;
        }

        public BasicVector Normal()
        {
            BasicVector v01 = new BasicVector(p0.p, p1.p);
            BasicVector v0n = new BasicVector(p0.p, p2.p);

            return (v01 * v0n).Normalized();
        }

        /// <summary>
        /// Returns a new triangle of m times each corner, in the same corner order.
        /// </summary>
        public static ColoredTriangle operator *(BasicMatrix m, ColoredTriangle t)
        {
            return new ColoredTriangle(m * t.p0, m * t.p1, m * t.p2);
        }
    }
}
