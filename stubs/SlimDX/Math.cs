// Stands in for SlimDX's math and data types (SlimDX namespace), not served here: vectors, colours and a 4x4 row-major
// matrix with the operations the renderer calls, and the SlimDX exception.
using System;

namespace SlimDX
{
    public class SlimDXException : Exception
    {
        public SlimDXException(string message) : base(message) { }
    }

    /// <summary>The memory of a locked resource; none can be had here.</summary>
    public class DataStream : IDisposable
    {
        internal DataStream() { }

        public void WriteRange<T>(T[] data) where T : struct { }
        public void Dispose() { }
    }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y) { X = x; Y = y; }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Vector3 operator *(Vector3 a, float s) => new Vector3(a.X * s, a.Y * s, a.Z * s);

        public float Length() => (float)Math.Sqrt(X * X + Y * Y + Z * Z);

        public static Vector3 Normalize(Vector3 v)
        {
            float length = v.Length();
            return length == 0 ? v : v * (1f / length);
        }

        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        public static float Dot(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        /// <summary>Transforms the point by the matrix and divides by w.</summary>
        public static Vector3 TransformCoordinate(Vector3 v, Matrix m)
        {
            float x = v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41;
            float y = v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42;
            float z = v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43;
            float w = v.X * m.M14 + v.Y * m.M24 + v.Z * m.M34 + m.M44;
            return new Vector3(x / w, y / w, z / w);
        }

        /// <summary>Object space to the viewport (x, y in pixels, z between minZ and maxZ).</summary>
        public static Vector3 Project(Vector3 vector, float x, float y, float width, float height, float minZ, float maxZ, Matrix worldViewProjection)
        {
            Vector3 v = TransformCoordinate(vector, worldViewProjection);
            return new Vector3((1 + v.X) * 0.5f * width + x, (1 - v.Y) * 0.5f * height + y, v.Z * (maxZ - minZ) + minZ);
        }

        /// <summary>The viewport back to object space: the inverse of Project.</summary>
        public static Vector3 Unproject(Vector3 vector, float x, float y, float width, float height, float minZ, float maxZ, Matrix worldViewProjection)
        {
            Vector3 v = new Vector3((vector.X - x) / width * 2 - 1, -((vector.Y - y) / height * 2 - 1), (vector.Z - minZ) / (maxZ - minZ));
            return TransformCoordinate(v, Matrix.Invert(worldViewProjection));
        }
    }

    public struct Vector4
    {
        public float X, Y, Z, W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }

    public struct Color4
    {
        public float Alpha, Red, Green, Blue;

        public Color4(float alpha, float red, float green, float blue) { Alpha = alpha; Red = red; Green = green; Blue = blue; }

        public Color4(System.Drawing.Color color) : this(color.A / 255f, color.R / 255f, color.G / 255f, color.B / 255f) { }

        public int ToArgb() => ((int)(Alpha * 255) << 24) | ((int)(Red * 255) << 16) | ((int)(Green * 255) << 8) | (int)(Blue * 255);
    }

    /// <summary>A 4x4 row-major matrix (row vectors, as Direct3D 9).</summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity => new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };

        public float this[int row, int column]
        {
            get
            {
                switch (row * 4 + column)
                {
                    case 0: return M11; case 1: return M12; case 2: return M13; case 3: return M14;
                    case 4: return M21; case 5: return M22; case 6: return M23; case 7: return M24;
                    case 8: return M31; case 9: return M32; case 10: return M33; case 11: return M34;
                    case 12: return M41; case 13: return M42; case 14: return M43; case 15: return M44;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (row * 4 + column)
                {
                    case 0: M11 = value; break; case 1: M12 = value; break; case 2: M13 = value; break; case 3: M14 = value; break;
                    case 4: M21 = value; break; case 5: M22 = value; break; case 6: M23 = value; break; case 7: M24 = value; break;
                    case 8: M31 = value; break; case 9: M32 = value; break; case 10: M33 = value; break; case 11: M34 = value; break;
                    case 12: M41 = value; break; case 13: M42 = value; break; case 14: M43 = value; break; case 15: M44 = value; break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }
        }

        public static Matrix Multiply(Matrix a, Matrix b)
        {
            var r = new Matrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    float sum = 0;
                    for (int k = 0; k < 4; k++) sum += a[i, k] * b[k, j];
                    r[i, j] = sum;
                }
            return r;
        }

        public static Matrix operator *(Matrix a, Matrix b) => Multiply(a, b);

        public static Matrix Translation(float x, float y, float z)
        {
            var m = Identity;
            m.M41 = x; m.M42 = y; m.M43 = z;
            return m;
        }

        public static Matrix Scaling(float x, float y, float z) => new Matrix { M11 = x, M22 = y, M33 = z, M44 = 1 };

        /// <summary>A left-handed view matrix looking from eye at target.</summary>
        public static Matrix LookAtLH(Vector3 eye, Vector3 target, Vector3 up)
        {
            Vector3 zAxis = Vector3.Normalize(target - eye);
            Vector3 xAxis = Vector3.Normalize(Vector3.Cross(up, zAxis));
            Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
            return new Matrix
            {
                M11 = xAxis.X, M12 = yAxis.X, M13 = zAxis.X,
                M21 = xAxis.Y, M22 = yAxis.Y, M23 = zAxis.Y,
                M31 = xAxis.Z, M32 = yAxis.Z, M33 = zAxis.Z,
                M41 = -Vector3.Dot(xAxis, eye), M42 = -Vector3.Dot(yAxis, eye), M43 = -Vector3.Dot(zAxis, eye), M44 = 1
            };
        }

        public static Matrix OrthoLH(float width, float height, float znear, float zfar)
        {
            return new Matrix { M11 = 2 / width, M22 = 2 / height, M33 = 1 / (zfar - znear), M43 = znear / (znear - zfar), M44 = 1 };
        }

        public static Matrix PerspectiveLH(float width, float height, float znear, float zfar)
        {
            return new Matrix { M11 = 2 * znear / width, M22 = 2 * znear / height, M33 = zfar / (zfar - znear), M34 = 1, M43 = znear * zfar / (znear - zfar) };
        }

        public static Matrix PerspectiveFovLH(float fov, float aspect, float znear, float zfar)
        {
            float yScale = (float)(1 / Math.Tan(fov / 2));
            return new Matrix { M11 = yScale / aspect, M22 = yScale, M33 = zfar / (zfar - znear), M34 = 1, M43 = znear * zfar / (znear - zfar) };
        }

        /// <summary>The inverse (by Gauss-Jordan elimination); a singular matrix gives zeros.</summary>
        public static Matrix Invert(Matrix m)
        {
            double[,] a = new double[4, 8];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++) a[i, j] = m[i, j];
                a[i, 4 + i] = 1;
            }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (Math.Abs(a[p, c]) < 1e-12) return new Matrix();
                for (int j = 0; j < 8; j++) { double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; }
                double d = a[c, c];
                for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c) continue;
                    double f = a[r, c];
                    for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
                }
            }
            var result = new Matrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++) result[i, j] = (float)a[i, 4 + j];
            return result;
        }
    }
}
