/*
 * Keeps a list of measured rectangular areas and adds a total area and a largest-area query on top
 * of plain list access. Each MeasuredArea stores a rectangle as centre, rotation and four side
 * lengths. It can be built from a four-corner BasicL2D: the sides come from corner distances, the
 * centre from a TriangleL2D on corners A, B and C, and the rotation from trying every Unit.Degree
 * value until rebuilt corners match. The explicit BasicL2D conversion turns the stored form back
 * into corners and serves both that search and the pixel conversion. The IList members forward to
 * one private List.
 */
using PririRen;
using GarviZo;
using GarteLio.Slabtributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Unit = GarviZo.Unit;

namespace GarteLio
{
    public class UsableAreas : IList<UsableAreas.MeasuredArea>
    {
        /// <summary>
        /// Every list member below works on this list, so ordering, duplicates and index errors
        /// follow List&lt;T&gt;.
        /// </summary>
        private List<MeasuredArea> _Areas = new List<MeasuredArea>();

        /// <summary>
        /// Sides A, B, C and D run A to B, B to C, C to D and D to A, but only A (width) and B
        /// (height) feed the corner conversion and Area; C and D only feed DimensionMinimum.
        /// </summary>
        public class MeasuredArea
        {
            private BasicPoint _Center;
            private Unit.Degree _Rotation;
            private Unit.Millimeter _A;
            private Unit.Millimeter _B;
            private Unit.Millimeter _C;
            private Unit.Millimeter _D;
            /// <summary>
            /// The shortest of the four sides in mm when built from corners or copied; the
            /// centre-and-sides constructors take it from their argument instead.
            /// </summary>
            private double _DimensionMinimum;

            /// <summary>
            /// Needs corners A to D in the given area. Example: corners (0,0), (100,0), (100,50),
            /// (0,50) give sides A=100, B=50, C=100, D=50.
            /// </summary>
            public MeasuredArea(BasicL2D area)
            {
                _A = (Unit.Millimeter)area[StoneSlabReference.Area.A].DistanceFrom(area[StoneSlabReference.Area.B]);
                _B = (Unit.Millimeter)area[StoneSlabReference.Area.B].DistanceFrom(area[StoneSlabReference.Area.C]);
                _C = (Unit.Millimeter)area[StoneSlabReference.Area.C].DistanceFrom(area[StoneSlabReference.Area.D]);
                _D = (Unit.Millimeter)area[StoneSlabReference.Area.D].DistanceFrom(area[StoneSlabReference.Area.A]);


                // The centre is found before the rotation search, because every trial rectangle is
                // built around it.
                BasicPoint bp = (BasicPoint)new TriangleL2D(area[StoneSlabReference.Area.A], area[StoneSlabReference.Area.B], area[StoneSlabReference.Area.C]).LineCircleCentre;



                // Each Unit.Degree value turns a rectangle of these sides about the centre, and its
                // corners are measured against the area's own. Rotation stays 0 unless some value
                // brings the summed squared corner distances under 0.001; when several match, the
                // last one in enum order wins.
                _Rotation = 0;
                // Only values defined in Unit.Degree are tried, so a rectangle turned by any other
                // angle keeps rotation 0. Example: the 100 by 50 rectangle above with centre
                // (50,25) at rotation 0 rebuilds corner A as (50-50+0, 25-0-25) = (0,0), which
                // matches, so the summed distance is 0.
                foreach (Unit.Degree d in Enum.GetValues(typeof(Unit.Degree)))
                {
                    // The trial uses the constructor without a minimum, and the conversion reads
                    // only sides A and B, so C and D cannot affect the match.
                    BasicL2D r = (BasicL2D)new MeasuredArea(bp, _A, _B, _C, _D, d);

                    double distA = r[StoneSlabReference.Area.A].DistanceFrom(area[StoneSlabReference.Area.A]);
                    distA *= distA;
                    double distB = r[StoneSlabReference.Area.B].DistanceFrom(area[StoneSlabReference.Area.B]);
                    distB *= distB;
                    double distC = r[StoneSlabReference.Area.C].DistanceFrom(area[StoneSlabReference.Area.C]);
                    distC *= distC;
                    double distD = r[StoneSlabReference.Area.D].DistanceFrom(area[StoneSlabReference.Area.D]);
                    distD *= distD;

                    // Squaring each distance before summing keeps every term non-negative, so one
                    // misplaced corner cannot be cancelled out by another.
                    double distE = distA + distB + distC + distD;
                    if (distE < 0.001)
                    {
                        _Rotation = d;
                    }
                }

                _Center = bp;

                // A chain of pairwise minimums over the four sides: with sides 100, 50, 100 and 50
                // the result is 50.
                DimensionMinimum = _A > _B ? (double)_B.mm : (double)_A.mm;
                DimensionMinimum = DimensionMinimum > _C.mm ? (double)_C.mm : DimensionMinimum;
                DimensionMinimum = DimensionMinimum > _D.mm ? (double)_D.mm : DimensionMinimum;
            }

            /// <summary>
            /// DimensionMinimum is recomputed from the copied sides, not copied, so a value set by
            /// hand on the source is not carried over.
            /// </summary>
            public MeasuredArea(MeasuredArea measuredArea)
            {
                _A = measuredArea.A;
                _B = measuredArea.B;
                _C = measuredArea.C;
                _D = measuredArea.D;
                _Rotation = measuredArea.Rotation;
                _Center = measuredArea.Center.p;

                DimensionMinimum = _A > _B ? (double)_B.mm : (double)_A.mm;
                DimensionMinimum = DimensionMinimum > _C.mm ? (double)_C.mm : DimensionMinimum;
                DimensionMinimum = DimensionMinimum > _D.mm ? (double)_D.mm : DimensionMinimum;
            }

			/// <summary>
			/// Passing null for the minimum leaves DimensionMinimum at double.MinValue, not the
			/// shortest side.
			/// </summary>
			public MeasuredArea(BasicPoint center, Unit.Millimeter a, Unit.Millimeter b, Unit.Millimeter c, Unit.Millimeter d, Unit.Degree rotation) : this(center, a, b, c, d, rotation, null)
			{
			}

            /// <summary>
            /// DimensionMinimum comes only from the argument and is not checked against a to d.
            /// </summary>
            public MeasuredArea(BasicPoint center, Unit.Millimeter a, Unit.Millimeter b, Unit.Millimeter c, Unit.Millimeter d, Unit.Degree rotation, Unit.Millimeter dimensionMinimum)
            {
                _A = a;
                _B = b;
                _C = c;
                _D = d;
                _Rotation = rotation;
                _Center = center;
                DimensionMinimum = dimensionMinimum == null ? double.MinValue : (double)dimensionMinimum;
            }

            public BasicPoint Center 
            {
                get { return _Center; }
                set { _Center = value; }
            }

            public Unit.Degree Rotation
            {
                get { return _Rotation; }
                set { _Rotation = value; }
            }

            public Unit.Millimeter A
            {
                get { return _A; }
                set { _A = value; }
            }
            public Unit.Millimeter B
            {
                get { return _B; }
                set { _B = value; }
            }

            public Unit.Millimeter C
            {
                get { return _C; }
                set { _C = value; }
            }

            public Unit.Millimeter D
            {
                get { return _D; }
                set { _D = value;}
            }

            public double DimensionMinimum
            {
                get { return _DimensionMinimum; }
                set { _DimensionMinimum = value; }
            }


            /// <summary>
            /// Every side is scaled while centre and rotation are kept; because this goes through
            /// the six-argument constructor, the result's DimensionMinimum is double.MinValue.
            /// </summary>
            public static MeasuredArea operator *(MeasuredArea l, Ratio r)
            {
                MeasuredArea result = new MeasuredArea(l.Center, l.A*r, l.B*r, l.C*r, l.D*r, l.Rotation);
                return result;
            }

            /// <summary>
            /// Each corner is a local offset (±A/2, ±B/2) turned by the rotation and added to the
            /// centre. Example: centre (0,0), A=100, B=50 at 90 degrees gives corner A as (0-0+25,
            /// 0-50-0) = (25,-50).
            /// </summary>
            public static explicit operator BasicL2D(MeasuredArea ma)
            {
                BasicPoint A = new BasicPoint();
                // Side A is the width and side B the height; each corner is its half-width and
                // half-height offset from the centre, turned by the rotation. Degrees are converted
                // to radians with PI/180, after the rotation is cast to int.
                A.x = ma.Center.x - ma.A.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation) + ma.B.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation);
                A.y = ma.Center.y - ma.A.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation) - ma.B.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation);

                BasicPoint B = new BasicPoint();
                B.x = ma.Center.x + ma.A.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation) + ma.B.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation);
                B.y = ma.Center.y + ma.A.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation) - ma.B.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation);

                BasicPoint C = new BasicPoint();
                C.x = ma.Center.x + ma.A.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation) - ma.B.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation);
                C.y = ma.Center.y + ma.A.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation) + ma.B.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation);

                BasicPoint D = new BasicPoint();
                D.x = ma.Center.x - ma.A.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation) - ma.B.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation);
                D.y = ma.Center.y - ma.A.mm / 2 * Math.Sin((Math.PI / 180) * (int)ma.Rotation) + ma.B.mm / 2 * Math.Cos((Math.PI / 180) * (int)ma.Rotation);

                // The corners are labelled in the same order the corner constructor reads them, so
                // a round trip keeps the A to D labels.
                BasicL2D result = new BasicL2D();
                result[StoneSlabReference.Area.A] = A;
                result[StoneSlabReference.Area.B] = B;
                result[StoneSlabReference.Area.C] = C;
                result[StoneSlabReference.Area.D] = D;

                return result;
            }

            public BasicL2D GetBasicL2DInPixels(ValtaVel.MillimetersPerPixel mpp, int ySize)
            {
                // The corners are the area's own in millimetres, each converted to pixel
                // coordinates; mpp and ySize are passed to UsableAreaCoordinate.
                BasicL2D corners = (BasicL2D)this;

                BasicPoint A = (BasicPoint)new GarviZo.Coordinate.UsableAreaCoordinate(mpp, ySize) { LocationMillimeter = corners[StoneSlabReference.Area.A] };
                BasicPoint B = (BasicPoint)new GarviZo.Coordinate.UsableAreaCoordinate(mpp, ySize) { LocationMillimeter = corners[StoneSlabReference.Area.B] };
                BasicPoint C = (BasicPoint)new GarviZo.Coordinate.UsableAreaCoordinate(mpp, ySize) { LocationMillimeter = corners[StoneSlabReference.Area.C] };
                BasicPoint D = (BasicPoint)new GarviZo.Coordinate.UsableAreaCoordinate(mpp, ySize) { LocationMillimeter = corners[StoneSlabReference.Area.D] };

                // The pixel corners keep the same A to D labels as the millimetre corners.
                BasicL2D result = new BasicL2D();
                result[StoneSlabReference.Area.A] = A;
                result[StoneSlabReference.Area.B] = B;
                result[StoneSlabReference.Area.C] = C;
                result[StoneSlabReference.Area.D] = D;

                return result;
            }

            /// <summary>
            /// Only sides A and B are multiplied before conversion to Unit.Meter, so 100 mm by 50
            /// mm gives 0.005.
            /// </summary>
            public UnitArea<Unit.Meter> Area
            {
                get 
                {
                    var area = _A * _B;
                    return area.ConvertTo(Unit.Meter.ui);
                }
            }
        }

        /// <summary>
        /// Starts from a zero area and adds A times B of each item, the same product Area uses; an
        /// empty list gives zero.
        /// </summary>
        public UnitArea<Unit.Meter> CalculateTotalArea()
        {
            var ma = (Unit.Millimeter)0.0 * (Unit.Millimeter)0.0;
            ForEach(i => ma += i.A * i.B);

            return ma.ConvertTo(Unit.Meter.ui);
		}

		/// <summary>
		/// A single item is returned as is. Otherwise the scan keeps the first item whose Area
		/// beats the running maximum, starting from 0, so ties keep the earlier item. An empty
		/// list, or one where no area exceeds 0, gives null.
		/// </summary>
		public MeasuredArea Largest
		{
			get
			{
				if (_Areas.Count == 1)
				{
					return _Areas[0];
				}
				else
				{
					double num = 0;
					MeasuredArea result = null;
					foreach (MeasuredArea l in _Areas)
					{
						if (l.Area > num)
                        {
                            num = l.Area.UnitValue;
                            result = l;
                        }
					}
					return result;
				}
			}
		}

        /// <summary>
        /// Runs the action on each item in list order; adding or removing items inside the action
        /// breaks the List enumeration and throws.
        /// </summary>
        public void ForEach(Action<MeasuredArea> action)
		{
			foreach(MeasuredArea ma in _Areas)
			{
				action(ma);
			}
		}

		#region IList<MeasuredArea>

		public IEnumerator<MeasuredArea> GetEnumerator()
		{
			return _Areas.GetEnumerator();
		}

		
		public void Add(MeasuredArea area)
		{
			_Areas.Add(area);
		}

		public void AddRange(IEnumerable<MeasuredArea> collection)
		{
			_Areas.AddRange(collection);
		}

		public int Count
		{
			get { return _Areas.Count; }
		}

		public int IndexOf(MeasuredArea item)
		{
			return _Areas.IndexOf(item);
		}

		public void Insert(int index, MeasuredArea item)
		{
			_Areas.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_Areas.RemoveAt(index);

		}

		public MeasuredArea this[int index]
		{
			get
			{
				return _Areas[index];
			}
			set
			{
				_Areas[index] = value;
			}
		}

		public void Clear()
		{
			_Areas.Clear();
		}

		/// <summary>
		/// MeasuredArea defines no Equals, so Contains, IndexOf and Remove match items by
		/// reference.
		/// </summary>
		public bool Contains(MeasuredArea item)
		{
			return _Areas.Contains(item);
		}

		public void CopyTo(MeasuredArea[] array, int arrayIndex)
		{
			_Areas.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Always false, because every change is passed straight to the backing list.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(MeasuredArea item)
		{
			bool result = _Areas.Remove(item);
			return result;
		}

		#endregion IList<MeasuredArea>

		/// <summary>
		/// The non-generic enumerator walks the same list as the generic one.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _Areas.GetEnumerator();
		}
    }
}
