using System;

namespace GarviZo
{
    /// <summary>
    /// A 4x4 transform. Points are columns (p' = M p), so the translation sits in column 3
    /// ([0,3], [1,3], [2,3]) and A.Multiply(B) applies B first, then A.
    /// </summary>
    [Serializable]
    public class BasicMatrix
    {
        private readonly double[,] m = new double[4, 4];

        /// <summary>
        /// Set on shared matrices that must not be changed.
        /// </summary>
        public bool isReadOnly;

        /// <summary>
        /// The identity.
        /// </summary>
        public BasicMatrix()
        {
            for (int i = 0; i < 4; i++) m[i, i] = 1;
        }

        /// <summary>
        /// A 2D transform: x' = scaleX x + shearX y + dx, y' = shearY x + scaleY y + dy.
        /// </summary>
        public BasicMatrix(double scaleX, double shearY, double scaleY, double shearX, double dx, double dy) : this()
        {
            m[0, 0] = scaleX; m[0, 1] = shearX; m[0, 3] = dx;
            m[1, 0] = shearY; m[1, 1] = scaleY; m[1, 3] = dy;
        }

        public BasicMatrix(BasicMatrix other)
        {
            Array.Copy(other.m, m, 16);
        }

        /// <summary>
        /// A WPF Matrix3D as a BasicMatrix: WPF writes points as rows (translation in the offset
        /// row), so it is transposed into this class's columns. The matrix is taken as a plain value
        /// so that no signature of this class names a WPF type: XML serialization reads them all,
        /// also where WPF does not load.
        /// </summary>
        public BasicMatrix(ValueType wpfMatrix) : this()
        {
            System.Windows.Media.Media3D.Matrix3D w = (System.Windows.Media.Media3D.Matrix3D)wpfMatrix;
            double[,] rows =
            {
                { w.M11, w.M12, w.M13, w.M14 },
                { w.M21, w.M22, w.M23, w.M24 },
                { w.M31, w.M32, w.M33, w.M34 },
                { w.OffsetX, w.OffsetY, w.OffsetZ, w.M44 }
            };
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = rows[c, r];
        }

        /// <summary>
        /// The matrix that moves points by the translation.
        /// </summary>
        public BasicMatrix(Translation t) : this()
        {
            m[0, 3] = t.Vector.x; m[1, 3] = t.Vector.y; m[2, 3] = t.Vector.z;
        }

        public double this[int row, int col]
        {
            get { return m[row, col]; }
            set { m[row, col] = value; }
        }

        /// <summary>
        /// One row of the matrix; W is its translation column.
        /// </summary>
        public struct Row
        {
            public double X, Y, Z, W;
        }

        private Row GetRow(int r) { return new Row { X = m[r, 0], Y = m[r, 1], Z = m[r, 2], W = m[r, 3] }; }

        public Row row1 { get { return GetRow(0); } }
        public Row row2 { get { return GetRow(1); } }
        public Row row3 { get { return GetRow(2); } }

        public static BasicMatrix Identity { get { return new BasicMatrix(); } }

        public static BasicMatrix CreateIdentity() { return new BasicMatrix(); }

        public static BasicMatrix MakeScale(double s) { return MakeScale(s, s, s); }

        public static BasicMatrix MakeScale(double sx, double sy, double sz)
        {
            BasicMatrix r = new BasicMatrix();
            r.m[0, 0] = sx; r.m[1, 1] = sy; r.m[2, 2] = sz;
            return r;
        }

        public static BasicMatrix MakeTranslation(double dx, double dy, double dz)
        {
            BasicMatrix r = new BasicMatrix();
            r.m[0, 3] = dx; r.m[1, 3] = dy; r.m[2, 3] = dz;
            return r;
        }

        public static BasicMatrix MakeTranslation(BasicVector v) { return MakeTranslation(v.x, v.y, v.z); }

        /// <summary>
        /// A rotation by angle (degrees, counterclockwise looking down the axis) about the axis
        /// (x, y, z) through the origin.
        /// </summary>
        public static BasicMatrix CreateAngleAxis(double angle, double x, double y, double z)
        {
            BasicMatrix r = new BasicMatrix();
            double l = Math.Sqrt(x * x + y * y + z * z);
            if (l == 0) return r;
            x /= l; y /= l; z /= l;
            double a = angle * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a), t = 1 - c;
            r.m[0, 0] = t * x * x + c; r.m[0, 1] = t * x * y - s * z; r.m[0, 2] = t * x * z + s * y;
            r.m[1, 0] = t * x * y + s * z; r.m[1, 1] = t * y * y + c; r.m[1, 2] = t * y * z - s * x;
            r.m[2, 0] = t * x * z - s * y; r.m[2, 1] = t * y * z + s * x; r.m[2, 2] = t * z * z + c;
            return r;
        }

        /// <summary>
        /// The turn that carries the frame (from1, from2, from3) onto the frame (to1, to2, to3):
        /// each fromN maps to toN.
        /// </summary>
        public static BasicMatrix TransformSpace(BasicVector from1, BasicVector from2, BasicVector from3, BasicVector to1, BasicVector to2, BasicVector to3)
        {
            return FromColumns(to1, to2, to3).Multiply(FromColumns(from1, from2, from3).Inverse());
        }

        private static BasicMatrix FromColumns(BasicVector c1, BasicVector c2, BasicVector c3)
        {
            BasicMatrix r = new BasicMatrix();
            BasicVector[] c = { c1, c2, c3 };
            for (int j = 0; j < 3; j++)
            {
                r.m[0, j] = c[j].x;
                r.m[1, j] = c[j].y;
                r.m[2, j] = c[j].z;
            }
            return r;
        }

        /// <summary>
        /// The rotation about Z, in degrees.
        /// </summary>
        public double angle { get { return Math.Atan2(m[1, 0], m[0, 0]) * 180 / Math.PI; } }

        /// <summary>
        /// The translation the matrix applies.
        /// </summary>
        public BasicPoint position { get { return new BasicPoint(m[0, 3], m[1, 3], m[2, 3]); } }

        public BasicMatrix Clone() { return new BasicMatrix(this); }

        /// <summary>
        /// this x other: the result applies other first, then this.
        /// </summary>
        public BasicMatrix Multiply(BasicMatrix other)
        {
            BasicMatrix r = new BasicMatrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++) sum += m[i, k] * other.m[k, j];
                    r.m[i, j] = sum;
                }
            return r;
        }

        public static BasicMatrix operator *(BasicMatrix a, BasicMatrix b) { return a.Multiply(b); }

        /// <summary>
        /// The inverse transform; throws ArithmeticException when the matrix is singular.
        /// </summary>
        public BasicMatrix Inverse()
        {
            double[,] a = (double[,])m.Clone();
            BasicMatrix r = new BasicMatrix();
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int i = col + 1; i < 4; i++)
                    if (Math.Abs(a[i, col]) > Math.Abs(a[pivot, col])) pivot = i;
                if (Math.Abs(a[pivot, col]) < 1e-12) throw new ArithmeticException("Matrix is singular");
                for (int j = 0; j < 4; j++)
                {
                    double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t;
                    t = r.m[col, j]; r.m[col, j] = r.m[pivot, j]; r.m[pivot, j] = t;
                }
                double d = a[col, col];
                for (int j = 0; j < 4; j++) { a[col, j] /= d; r.m[col, j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == col) continue;
                    double f = a[i, col];
                    if (f == 0) continue;
                    for (int j = 0; j < 4; j++) { a[i, j] -= f * a[col, j]; r.m[i, j] -= f * r.m[col, j]; }
                }
            }
            return r;
        }

        public BasicPoint Transform(BasicPoint p)
        {
            double x = m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3];
            double y = m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3];
            double z = m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3];
            double w = m[3, 0] * p.x + m[3, 1] * p.y + m[3, 2] * p.z + m[3, 3];
            return (w == 1 || w == 0) ? new BasicPoint(x, y, z) : new BasicPoint(x / w, y / w, z / w);
        }

        public BasicVector Transform(BasicVector v)
        {
            return new BasicVector(m[0, 0] * v.x + m[0, 1] * v.y + m[0, 2] * v.z,
                                   m[1, 0] * v.x + m[1, 1] * v.y + m[1, 2] * v.z,
                                   m[2, 0] * v.x + m[2, 1] * v.y + m[2, 2] * v.z);
        }

        /// <summary>
        /// The 2D part of the matrix as a GDI+ matrix (x and y rows, translation from column 3).
        /// </summary>
        public System.Drawing.Drawing2D.Matrix ToMatrix()
        {
            return new System.Drawing.Drawing2D.Matrix((float)m[0, 0], (float)m[1, 0], (float)m[0, 1], (float)m[1, 1], (float)m[0, 3], (float)m[1, 3]);
        }

        /// <summary>
        /// A set of points (for example the four corners of an area) carried through a transform:
        /// Matrix lists their coordinates x0, y0, x1, y1, ...; the points stand beside the matrix,
        /// which stays the identity until MultiplyMatrixWith records the transform applied.
        /// </summary>
        private BasicPoint[] points = new BasicPoint[0];

        public BasicMatrix(BasicPoint[] points) : this()
        {
            this.points = points;
        }

        public System.Collections.Generic.List<GarviZo.Unit.Unitless> Matrix
        {
            get
            {
                System.Collections.Generic.List<GarviZo.Unit.Unitless> list = new System.Collections.Generic.List<GarviZo.Unit.Unitless>();
                foreach (BasicPoint p in points)
                {
                    list.Add(new GarviZo.Unit.Unitless(p.x));
                    list.Add(new GarviZo.Unit.Unitless(p.y));
                }
                return list;
            }
        }

        /// <summary>
        /// The points moved by the transform; the result remembers the transform for TransformPoint.
        /// </summary>
        public BasicMatrix MultiplyMatrixWith(BasicMatrix transform)
        {
            BasicPoint[] moved = new BasicPoint[points.Length];
            for (int i = 0; i < points.Length; i++) moved[i] = transform.Transform(points[i]);
            BasicMatrix result = new BasicMatrix(transform);
            result.points = moved;
            return result;
        }

        public System.Drawing.PointF TransformPoint(System.Drawing.Point p)
        {
            BasicPoint moved = Transform(new BasicPoint(p.X, p.Y));
            return new System.Drawing.PointF((float)moved.x, (float)moved.y);
        }
    }

    /// <summary>
    /// Builders for the transforms a renderer sets.
    /// </summary>
    public static class GetBasicMatrixExtensions
    {
        public static void BuildTranslation(out BasicMatrix m, double x, double y, double z)
        {
            m = BasicMatrix.MakeTranslation(x, y, z);
        }

        public static BasicMatrix BuildScaling(double x, double y, double z)
        {
            return BasicMatrix.MakeScale(x, y, z);
        }
    }
}
