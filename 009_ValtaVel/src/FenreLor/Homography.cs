using GarviZo;

namespace FenreLor
{
	/// <summary>
	/// A 3x3 projective transform of image points: (x, y) maps to
	/// ((m00 x + m01 y + m02) / w, (m10 x + m11 y + m12) / w) with w = m20 x + m21 y + m22.
	/// </summary>
	public class Homography
	{
		private readonly double[,] m;
		private Homography inverse;

		public Homography(double[,] matrix)
		{
			m = (double[,])matrix.Clone();
		}

		public Homography Clone() => new Homography(m);

		/// <summary>
		/// Adds value to the coefficient in the given row and column.
		/// </summary>
		public void Add(int row, int column, double value)
		{
			m[row, column] += value;
			inverse = null;
		}

		public double Determinant =>
			m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
			- m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
			+ m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);

		/// <summary>
		/// The transform that maps the results of this one back (adjugate over determinant).
		/// </summary>
		public Homography Inverse
		{
			get
			{
				if (inverse == null)
				{
					double d = Determinant;
					inverse = new Homography(new double[,]
					{
						{ (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) / d, (m[0, 2] * m[2, 1] - m[0, 1] * m[2, 2]) / d, (m[0, 1] * m[1, 2] - m[0, 2] * m[1, 1]) / d },
						{ (m[1, 2] * m[2, 0] - m[1, 0] * m[2, 2]) / d, (m[0, 0] * m[2, 2] - m[0, 2] * m[2, 0]) / d, (m[0, 2] * m[1, 0] - m[0, 0] * m[1, 2]) / d },
						{ (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]) / d, (m[0, 1] * m[2, 0] - m[0, 0] * m[2, 1]) / d, (m[0, 0] * m[1, 1] - m[0, 1] * m[1, 0]) / d }
					});
				}
				return inverse;
			}
		}

		private void Map(double x, double y, out double tx, out double ty)
		{
			double w = m[2, 0] * x + m[2, 1] * y + m[2, 2];
			tx = (m[0, 0] * x + m[0, 1] * y + m[0, 2]) / w;
			ty = (m[1, 0] * x + m[1, 1] * y + m[1, 2]) / w;
		}

		public BasicPoint Apply(BasicPoint point)
		{
			Map(point.X, point.Y, out double x, out double y);
			return new BasicPoint(x, y);
		}

		/// <summary>
		/// The source pixel that lands on target pixel (x, y), rounded; a point left of or above
		/// the source wraps to a large value, so it fails a bounds test. A target pixel that wrapped
		/// the same way counts as the negative it stands for.
		/// </summary>
		public void ToSrc(uint x, uint y, out uint srcX, out uint srcY)
		{
			Inverse.Map(unchecked((int)x), unchecked((int)y), out double sx, out double sy);
			srcX = unchecked((uint)(int)System.Math.Round(sx));
			srcY = unchecked((uint)(int)System.Math.Round(sy));
		}
	}
}
