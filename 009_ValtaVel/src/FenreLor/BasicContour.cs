using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Threading.Tasks;

using PririRen;
using GarviZo;
using PelleVio;
using GarviZo.Unit;

namespace FenreLor
{
    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class BasicContour : ITestCaptureSupport
	{
		#region Properties

		[Conditional("DEBUG")]
		void DebugCheckpoint()
		{
		}

		[Conditional("DEBUG")]
		void DebugDescribe(ref string description)
		{
		}
		
		public string DebuggerDisplay
		{
			get 
			{
				#if DEBUG
				#endif
                
				string s = null;
				#if DEBUG
				#endif

				#if DEBUG
				#endif

				return s;
			}
		}

		#region Basic Geometry 
		
		ReadOnlyCollection<IBasicGeometry> edges;
		[XmlIgnore]
		public ReadOnlyCollection<IBasicGeometry> Edges
		{
			get { return edges; }
		}

		ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>> holes;
		[XmlIgnore]
		public ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>> Holes
		{
			get { return holes; }
		}

		BasicVector plane;

		#endregion

		#endregion

		#region Constructors

		public BasicContour()
        {
            
        }

		#region Clone

		public BasicContour CloneWithNewEdges(List<IBasicGeometry> newEdges)
		{
			#if DEBUG
			#endif

			var clonedHoles = holes.Select(h => h.ToList<IBasicGeometry>()).ToList<List<IBasicGeometry>>();

			#if DEBUG
			#endif

			return new BasicContour(newEdges, clonedHoles, false);
		}

		public BasicContour Clone()
		{
			return new BasicContour(Utils.CloneGeomList(edges), holes);
		}

		#endregion

		#region Private/Static Helper Methods

		static List<IBasicGeometry> ReverseHole(List<IBasicGeometry> hole)
		{
			#if DEBUG
			#endif

			List<IBasicGeometry> reversedGeometry = hole.Select(item => item.Clone()).Reverse().ToList();
            Parallel.ForEach(reversedGeometry, edge => edge.Reverse());

			#if DEBUG
			#endif

			return reversedGeometry;
		}

		public BasicContour(ReadOnlyCollection<IBasicGeometry> edges, ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>> holes)
        {
            this.edges = edges;
            this.holes = holes;
        }

		public BasicContour(List<IBasicGeometry> edges, List<List<IBasicGeometry>> holes = null, bool normalizeOrientation = true)
		{
			#if DEBUG
			#endif

			List<IBasicGeometry> edgesList = edges.ToList();

			#if DEBUG
			#endif

			if (normalizeOrientation && edgesList.Count > 0 && !GetWindingCCW(edgesList))
            {
                edgesList = ReverseHole(edgesList);
				#if DEBUG
				#endif
			}

			// panic...
            if (edgesList == null || edgesList.Count == 0)
            {
                this.edges = new ReadOnlyCollection<IBasicGeometry>(new List<IBasicGeometry>());
                this.holes = new ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>>(new List<ReadOnlyCollection<IBasicGeometry>>());
                return;
            }

			#if DEBUG
			#endif

			if (holes == null)
			{
				#if DEBUG
				#endif

				holes = new List<List<IBasicGeometry>>();

				#if DEBUG
				#endif
			}

			var holesList = holes.ToList();

			#if DEBUG
			#endif

			if (normalizeOrientation)
			{

				#if DEBUG
				#endif

				for (int i = 0; i < holesList.Count; i++)
				{
					if (GetWindingCCW(holesList[i]))
					{
						#if DEBUG
						#endif
						holesList[i] = ReverseHole(holesList[i]);
					}
					else
						continue;
				}

				#if DEBUG
				#endif

			}

			#if DEBUG
			#endif

			this.edges = edgesList.AsReadOnly();
			this.holes = new ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>>(holesList.Select(h => h.AsReadOnly()).ToList());

			#if DEBUG
			#endif
        }

		#endregion

		#endregion

		#region Methods

		public void ForEachEdge(Func<IBasicGeometry, bool> action)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			for (int i = 0; i < edges.Count; i++)
			{
				#if DEBUG
				#endif
				action(edges[i]);
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif
		}

		public BoundingBox Bounds
		{
			get
			{
				#if DEBUG
				#endif

				var box = new BoundingBox();

				#if DEBUG
				#endif

				for (int i = 0; i < edges.Count; i++)
				{
					#if DEBUG
					#endif
					BoundingBox edgeBox = edges[i].Bounds;
					#if DEBUG
					#endif
					box.ExpandToInclude(edgeBox);
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				return box;
			}
		}

		public bool Closed
		{
			get
			{
				#if DEBUG
				#endif
				return true;
			}
		}

		public BasicPoint StartPoint
		{
			get
			{
				#if DEBUG
				#endif
				return edges[0].PointAtStart();
			}
		}

		public BasicPoint EndPoint
		{
			get
			{
				#if DEBUG
				#endif
				return edges[edges.Count - 1].PointAtEnd();
			}
		}

		public BasicVector StartVector
		{
			get
			{
				#if DEBUG
				#endif
				return edges[0].VectorAtStart();
			}
		}

		public BasicVector EndVector
		{
			get
			{
				#if DEBUG
				#endif
				return edges[edges.Count - 1].VectorAtEnd();
			}
		}

		public BasicVector Plane
		{
			get
			{
				#if DEBUG
				#endif
				return edges[0].AllVectorsPlane();
			}
		}

		public bool IsConvex
		{
			get
			{
				#if DEBUG
				#endif

				for (int i = 0; i < edges.Count; i++)
				{
					#if DEBUG
					#endif

					if (edges[i] is BasicPolyline)
					{
						return false;
					}
					
					BasicPoint startPoint = edges[i].PointAtStart();
					#if DEBUG
					#endif
					BasicPoint endPoint = edges[i].PointAtEnd();
					#if DEBUG
					#endif

					bool touchesHole = false;
					for (int holeIndex = 0; holeIndex < holes.Count && !touchesHole; holeIndex++)
					{
						#if DEBUG
						#endif
						for (int j = 0; j < holes[holeIndex].Count; j++)
						{
							#if DEBUG
							#endif
							if (FENDETOToolbox.DistanceBetweenTwoPoints(startPoint, holes[holeIndex][j].PointAtStart()) < 1e-8)
							{
								#if DEBUG
								#endif
								touchesHole = true;
								break;
							}
						}

						if (!touchesHole && FENDETOToolbox.DistanceBetweenTwoPoints(endPoint, holes[holeIndex][0].PointAtStart()) < 1e-8)
						{
							#if DEBUG
							#endif
							touchesHole = true;
						}
					}

					if (touchesHole)
					{
						continue;
					}

					#if DEBUG
					#endif

					#if DEBUG
					#endif

					#if DEBUG
					#endif

					int i1 = i;
					int i2 = FENDETOToolbox.NextInList(i, edges);

					#if DEBUG
					#endif

					if (FENDETOToolbox.PointIsInPathWindingNumber(edges[i1].PointAtStart(), edges))
					{
						#if DEBUG
						#endif
						continue;
					}
					#if DEBUG
					#endif

					if (FENDETOToolbox.PointIsInPathWindingNumber(edges[i2].PointAtEnd(), edges))
					{
						#if DEBUG
						#endif
						continue;
					}
					else
					{
						#if DEBUG
						#endif
						return false;
					}
				}

				#if DEBUG
				#endif

				return true;
			}
		}

        public bool GetWindingCCW(List<IBasicGeometry> geometryList)
        {
			#if DEBUG
			#endif
                
			#if DEBUG
			#endif
                
            // Calculate Signed Area to determine winding order
            double area = 0.0;

			#if DEBUG
			#endif

			foreach (var edge in geometryList)
			{
				#if DEBUG
				#endif

				switch (edge)
				{
					#region BasicLine
					case BasicLine line:
					{
						#if DEBUG
						#endif
						BasicPoint start = line.PointAtStart();
						#if DEBUG
						#endif
						BasicPoint end = line.PointAtEnd();
						#if DEBUG
						#endif
						area += (start.X * end.Y - end.X * start.Y) / 2.0;
						#if DEBUG
						#endif
						break;
					}
					#endregion

					#region BasicCircle
					case BasicCircle circle:
					{
						#if DEBUG
						#endif
						if (circle.Direction == ArcDirection.CounterClockwise)
						{
							#if DEBUG
							#endif
							area += Math.PI * Math.Pow(circle.Radius, 2.0);
							#if DEBUG
							#endif
						}
						else
						{
							#if DEBUG
							#endif
							area -= Math.PI * Math.Pow(circle.Radius, 2.0);
							#if DEBUG
							#endif
						}

						#if DEBUG
						#endif
						break;
					}
					#endregion

					#region BasicEllipse
					case BasicEllipse ellipse:
					{
						// A whole ellipse runs counterclockwise about a normal toward +Z
						double ellipseArea = Math.PI * Math.Pow(ellipse.MajorAxis.Length, 2.0) * ellipse.Ratio;
						area += ellipse.Normal.z > 0 ? ellipseArea : -ellipseArea;
						break;
					}
					#endregion

					#region BasicArc
					case BasicArc arc:
					{
						#if DEBUG
						#endif
						double arcArea = 0.5 * Math.Pow(arc.Radius, 2.0) * arc.GetIncludedAngle().Radians;
						// The center's term places the sector where the arc lies
						area += (arc.Center.X * (arc.End.Y - arc.Start.Y) - arc.Center.Y * (arc.End.X - arc.Start.X)) / 2.0;

						#if DEBUG
						#endif

						if (arc.Direction == ArcDirection.CounterClockwise)
						{
							#if DEBUG
							#endif
							area += arcArea;
							#if DEBUG
							#endif
						}
						else
						{
							#if DEBUG
							#endif
							area -= arcArea;
							#if DEBUG
							#endif
						}

						#if DEBUG
						#endif
						break;
					}
					#endregion

					#region BasicPolyline
					case BasicPolyline polyline:
					{
						#if DEBUG
						#endif
						foreach (var line in polyline.ConvertToBasicLines())
						{
							#if DEBUG
							#endif
							BasicPoint start = line.PointAtStart();
							#if DEBUG
							#endif
							BasicPoint end = line.PointAtEnd();
							#if DEBUG
							#endif
							area += (start.X * end.Y - end.X * start.Y) / 2.0;
							#if DEBUG
							#endif
						}

						#if DEBUG
						#endif
						break;
					}
					#endregion
				}

				#if DEBUG
				#endif
			}

            #if DEBUG
			#endif

			return area > 0; // Positive area means CCW, negative means CW
        }
        

		public bool EntityIsEdge(IBasicGeometry entity)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			return Edges.Any(e => e.IsGeometricallyEqual(entity));
		}

		#region Bounds

        public void GetBounds(BasicVector axis, out BasicLine main, out BasicLine perpendicular)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif
			main = null;
			#if DEBUG
			#endif
			perpendicular = null;

			#if DEBUG
			#endif
			AddBounds(axis, ref main, ref perpendicular);

			#if DEBUG
			#endif
		}

        public void AddBounds(BasicVector axis, ref BasicLine main, ref BasicLine perpendicular)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			for (int i = 0; i < Edges.Count; i++)
			{
				#if DEBUG
				#endif
				IBasicGeometry geom = Edges[i];
				#if DEBUG
				#endif

				if (!FENDETOToolbox.GetBoundsForTessellation(geom, out BasicLine edgeMain, out BasicLine edgePerpendicular, axis))
				{
					#if DEBUG
					#endif
					continue;
				}
				else
				{
					#if DEBUG
					#endif
				}
				
				#if DEBUG
				#endif

				if (main == null)
				{
					#if DEBUG
					#endif
					main = edgeMain;
					#if DEBUG
					#endif
					perpendicular = edgePerpendicular;
					#if DEBUG
					#endif
					continue;
				}
				else
				{
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				main = new BasicLine
				(
					FENDETOToolbox.FurthestPoint(main.StartPoint, edgeMain.StartPoint, main.Vector.Stem),
					FENDETOToolbox.FurthestPoint(main.EndPoint, edgeMain.EndPoint, main.Vector.Stem)
				);

				#if DEBUG
				#endif

				perpendicular = new BasicLine
				(
					FENDETOToolbox.FurthestPoint(perpendicular.StartPoint, edgePerpendicular.StartPoint, perpendicular.Vector.Stem),
					FENDETOToolbox.FurthestPoint(perpendicular.EndPoint, edgePerpendicular.EndPoint, perpendicular.Vector.Stem)
				);

				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif
		}

		#endregion

		#region Get Next/Prev Helpers

		static bool TryFindNextAndPrevious(ReadOnlyCollection<IBasicGeometry> contour, IBasicGeometry geometry, out IBasicGeometry next, out IBasicGeometry previous)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif
			next = null;
			#if DEBUG
			#endif
			previous = null;

			#if DEBUG
			#endif

			for (int i = 0; i < contour.Count; i++)
			{
				#if DEBUG
				#endif

				// Get this entity
				#if DEBUG
				#endif
				if (!contour[i].IsGeometricallyEqual(geometry))
				{
					#if DEBUG
					#endif
					continue;
				}
				else
				{
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				if (i == 0)
				{
					#if DEBUG
					#endif
					previous = contour[contour.Count - 1];
					#if DEBUG
					#endif
					next = contour[(i + 1) % contour.Count];
					#if DEBUG
					#endif
					return true;
				}
				else
				{
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				if (i == contour.Count - 1)
				{
					#if DEBUG
					#endif
					next = contour[0];
					#if DEBUG
					#endif
					previous = contour[i - 1];
					#if DEBUG
					#endif
					return true;
				}
				else
				{
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				next = contour[i + 1];
				#if DEBUG
				#endif
				previous = contour[i - 1];

				#if DEBUG
				#endif
				return true;
			}

			#if DEBUG
			#endif

			return false;
		}

		public void FindNextEntityAndPreviousEntity(IBasicGeometry geometry, out IBasicGeometry previousEntity, out IBasicGeometry nextEntity)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif
			TryFindNextAndPrevious(edges, geometry, out nextEntity, out previousEntity);

			#if DEBUG
			#endif

			// panic...
			if (nextEntity == null && previousEntity == null)
			{
				#if DEBUG
				#endif

				for (int i = 0; i < holes.Count; i++)
				{
					#if DEBUG
					#endif
					if (!TryFindNextAndPrevious(holes[i], geometry, out nextEntity, out previousEntity))
					{
						#if DEBUG
						#endif
						continue;
					}
					else
					{
						#if DEBUG
						#endif
					}

					#if DEBUG
					#endif
					break;
				}

				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			#if DEBUG
			#endif
		}

		public IBasicGeometry GetPreviousEntity(IBasicGeometry geometry)
		{
			#if DEBUG
			#endif
			FindNextEntityAndPreviousEntity(geometry, out IBasicGeometry previousEntity, out IBasicGeometry nextEntity);
			#if DEBUG
			#endif
			return previousEntity;
		}

		public IBasicGeometry GetNextEntity(IBasicGeometry geometry)
		{
			#if DEBUG
			#endif
			FindNextEntityAndPreviousEntity(geometry, out IBasicGeometry previousEntity, out IBasicGeometry nextEntity);
			#if DEBUG
			#endif
			return nextEntity;
		}

		public List<IBasicGeometry> GetShortestChain(IBasicGeometry start, IBasicGeometry end)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			if (!edges.Contains(start) || !edges.Contains(end))
			{
				#if DEBUG
				#endif
				return null;
			}
			else
			{
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			int startIndex = edges.IndexOf(start);

			#if DEBUG
			#endif

			int endIndex = edges.IndexOf(end);

			#if DEBUG
			#endif

			int coutedClockwise;
			#if DEBUG
			#endif

			if (startIndex < endIndex)
			{
				#if DEBUG
				#endif
				coutedClockwise = endIndex - startIndex;
				#if DEBUG
				#endif
			}
			else
			{
				#if DEBUG
				#endif
				coutedClockwise = (edges.Count - startIndex) + endIndex;
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			int counterClockwise = edges.Count - coutedClockwise;
			#if DEBUG
			#endif

			List<IBasicGeometry> shortChain = new List<IBasicGeometry>();
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			if (coutedClockwise <= counterClockwise)
			{
				#if DEBUG
				#endif
				for (int i = startIndex;; i = (i + 1) % edges.Count)
				{
					#if DEBUG
					#endif
					shortChain.Add(edges[i]);
					#if DEBUG
					#endif

					if (i != endIndex)
					{
						#if DEBUG
						#endif
						continue;
					}

					#if DEBUG
					#endif
					break;
				}
				#if DEBUG
				#endif
			}
			else
			{
				#if DEBUG
				#endif
				for (int i = startIndex;; i--)
				{
					#if DEBUG
					#endif

					if (i < 0)
					{
						#if DEBUG
						#endif
						i = edges.Count - 1;
						#if DEBUG
						#endif
					}
					else
					{
						#if DEBUG
						#endif
					}

					#if DEBUG
					#endif
					shortChain.Add(edges[i]);
					#if DEBUG
					#endif

					if (i != endIndex)
					{
						#if DEBUG
						#endif
						continue;
					}

					#if DEBUG
					#endif
					break;
				}
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			return shortChain;
		}

		public Degree GetDeflectionAngleFromEndpoint(IBasicGeometry initialDirectionGeometry, bool startpoint)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif
			IBasicGeometry previousElement = GetPreviousEntity(initialDirectionGeometry);
			#if DEBUG
			#endif
			IBasicGeometry nextEntity = GetNextEntity(initialDirectionGeometry);

			#if DEBUG
			#endif

			Degree toReturn = Degree.Zero;
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			if (startpoint)
			{
				#if DEBUG
				#endif
				BasicVector toMinus = previousElement.VectorAtEnd().Normalized();
				#if DEBUG
				#endif
				BasicVector initialPlus = initialDirectionGeometry.VectorAtStart().Normalized();

				#if DEBUG
				#endif

				Degree angleBetween = FENDETOToolbox.AngleBetweenVectors(toMinus, initialPlus, 0.0001);
				#if DEBUG
				#endif

				#if DEBUG
				#endif
				toReturn = angleBetween;
				#if DEBUG
				#endif
			}
			else
			{
				#if DEBUG
				#endif
				BasicVector initialMinus = initialDirectionGeometry.VectorAtEnd().Normalized();
				#if DEBUG
				#endif
				BasicVector toPlus = nextEntity.VectorAtStart().Normalized();

				#if DEBUG
				#endif

				Degree angleBetween = FENDETOToolbox.AngleBetweenVectors(initialMinus, toPlus, 0.0001);
				#if DEBUG
				#endif

				#if DEBUG
				#endif
				toReturn = angleBetween;
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			return toReturn;
		}

		#endregion

		public IBasicGeometry PickEntity(BasicPickVector pick, bool excludeHoles, out double distance)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			Func<IBasicGeometry, double> action = geometry =>
			                                       {
													   #if DEBUG
													   #endif
				                                       double pickDist = double.MaxValue;
													   #if DEBUG
													   #endif

													   #if DEBUG
													   #endif

				                                       switch (geometry)
				                                       {
															#region BasicLine
															case BasicLine line:
															{
																#if DEBUG
																#endif

																#if DEBUG
																#endif

																pickDist = line.Distance(pick);
																#if DEBUG
																#endif

																break;
															}
															#endregion

															#region BasicPolyline
															case BasicPolyline _:
															#endregion

															#region BasicArc
															case BasicArc _:
															#endregion

															#region BasicCircle
															case BasicCircle _:
															#endregion
															#region BasicEllipse
															case BasicEllipse _:
															#endregion
					                                       {
																#if DEBUG
																#endif

																#if DEBUG
																#endif
																pickDist = geometry.Distance(pick);

																#if DEBUG
																#endif
						                                       break;
					                                       }
				                                       }

				                                       #if DEBUG
				                                       #endif

				                                       return pickDist;
			                                       };

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			IEnumerable<IBasicGeometry> candidates = excludeHoles ? edges : edges.Concat(holes.SelectMany(h => h));
			double closestDist = candidates.Min(action);

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			if (!double.IsNaN(closestDist))
			{
				#if DEBUG
				#endif
				IBasicGeometry toReturn = candidates.FirstOrDefault(geometry => KMath.IsEqual(action(geometry), closestDist));
				#if DEBUG
				#endif

				#if DEBUG
				#endif

				distance = closestDist;
				#if DEBUG
				#endif

				return toReturn;
			}

			#if DEBUG
			#endif

			for (int i = 0; !excludeHoles && i < holes.Count; i++)
			{
				#if DEBUG
				#endif

				closestDist = holes[i].Min(action);

				#if DEBUG
				#endif

				if (double.IsNaN(closestDist))
				{
					#if DEBUG
					#endif
					continue;
				}
				#if DEBUG
				#endif

				IBasicGeometry toReturn = holes[i].FirstOrDefault(geometry => KMath.IsEqual(action(geometry), closestDist));
				#if DEBUG
				#endif

				#if DEBUG
				#endif

				distance = closestDist;
				#if DEBUG
				#endif

				return toReturn;
			}

			#if DEBUG
			#endif

			distance = double.MaxValue;
			#if DEBUG
			#endif

			return null;
		}

		static void NormalizePathsWithBreakPoints(List<BasicPoint> breakPoints, double tolerance, List<IBasicGeometry> hole)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			for (int i = 0; i < breakPoints.Count; i++)
			{
				#if DEBUG
				#endif

				for (int j = 0, h = hole.Count; j < h; j++)
				{
					#if DEBUG
					#endif
					IBasicGeometry original = hole[j];
					#if DEBUG
					#endif

					if (!original.PointIsOnGeometry(breakPoints[i]))
					{
						#if DEBUG
						#endif
						continue;
					}
					#if DEBUG
					#endif

					IBasicGeometry[] broken = original.BreakAt(breakPoints[i]);
					#if DEBUG
					#endif

					// Filter error points
					bool goodBreak = broken.All(geom => !geom.PointIsOnGeometry(breakPoints[i]));
					#if DEBUG
					#endif

					if (!goodBreak)
					{
						#if DEBUG
						#endif
						continue;
					}
					else
					{
						#if DEBUG
						#endif
					}

					#if DEBUG
					#endif

					for (int k = broken.Length - 1; k >= 0; k--)
					{
						#if DEBUG
						#endif
						IBasicGeometry geometry = broken[k];

						#if DEBUG
						#endif

						if (geometry == null)
						{
							#if DEBUG
							#endif
							continue;
						}
						else
						{
							#if DEBUG
							#endif
						}

						#if DEBUG
						#endif

						if (geometry.Length == 0 && geometry.IsGeometricallyEqual(original))
						{
							#if DEBUG
							#endif
							continue;
						}
						else
						{
							#if DEBUG
							#endif
						}

						#if DEBUG
						#endif

						if (breakPoints[i].IsEqualTo(geometry.PointAtStart(), tolerance))
						{
							#if DEBUG
							#endif
							continue;
						}
						else
						{
							#if DEBUG
							#endif
						}

						#if DEBUG
						#endif

						hole.Insert(j, geometry);
					}

					#if DEBUG
					#endif

					hole.Remove(original);
					#if DEBUG
					#endif

					j = -1;
					#if DEBUG
					#endif
					h = hole.Count;
				}

				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif
		}

		public BasicContour BreakEntities(List<BasicPoint> breakPoints)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			return BreakEntities(breakPoints, KMath.KTolerance.DISTANCE);
		}

		public BasicContour BreakEntities(List<BasicPoint> breakPoints, double tolerance)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif
			List<IBasicGeometry> localEdges = Edges.ToList();

			#if DEBUG
			#endif

			NormalizePathsWithBreakPoints(breakPoints, tolerance, localEdges);

			#if DEBUG
			#endif

			if (localEdges.Count == 0)
			{
				#if DEBUG
				#endif
				return null;
			}
			else
			{
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

            List<List<IBasicGeometry>> localHoles = new List<List<IBasicGeometry>>();
            #if DEBUG
            #endif

            foreach (var hole in holes)
            {
                #if DEBUG
                #endif
                List<IBasicGeometry> breakedHole = hole.ToList();
                #if DEBUG
                #endif
                NormalizePathsWithBreakPoints(breakPoints, tolerance, breakedHole);
                #if DEBUG
                #endif
                if (breakedHole.Count > 0)
                {
                    #if DEBUG
                    #endif
                    localHoles.Add(breakedHole);
                    #if DEBUG
                    #endif
                }
                #if DEBUG
                #endif
            }

			#if DEBUG
			#endif

			for (int i = 0; i < localHoles.Count; i++)
			{
				#if DEBUG
				#endif
				if(GetWindingCCW(localHoles[i]))
				{
					#if DEBUG
					#endif
					localHoles[i] = ReverseHole(localHoles[i]);
					#if DEBUG
					#endif
				}
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			// If the last entity in the list is not key to this contour, add it for continuity
			if (edges.Count > 0 && edges[0].PointAtStart().DistanceTo(localEdges[localEdges.Count - 1].PointAtEnd()) > tolerance && edges.Any(edge => edge.PointAtEnd().DistanceTo(localEdges[localEdges.Count - 1].PointAtEnd()) <= tolerance))
			{
				#if DEBUG
				#endif
				localEdges.Add(edges[0].Clone());
				#if DEBUG
				#endif
			}
			else
			{
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			var newContour = new BasicContour(localEdges, localHoles, false);
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			return newContour;
		}

		List<BasicPoint> TessellationPoints(ReadOnlyCollection<IBasicGeometry> geometries, double tolerance)
		{
			using (new BasicTopoDurationLogger("TESSELLATION POINTS"))
			{
				List<BasicPoint> pointList = new List<BasicPoint>();

				for (int i = 0; i < geometries.Count; i++)
				{
					if (geometries[i] is BasicLine || geometries[i] is BasicPolyline)
					{ 
                        
						pointList.AddRange(
							geometries[i].TessellatePoints(
								Math.Min(Math.Max(
                                        (int)Math.Floor(Math.Min(Bounds.X.Magnitude(), Bounds.Y.Magnitude())),
    
										Globals.Globals.LogicalMinimumTessellationRangePerShape
								), Globals.Globals.LogicalMaximumTessellationRangePerShape)
						));
					}
					else
					{
						// Figure out how many tesselation steps exist in the original tessellation
						// arcpts = ( (entityAngle - (angleAfterTessellation/2) ) / angleAfterTessellation) * 2 % 2

                        if (geometries[i].TesselationIsCircular())
                        {
	                        pointList.AddRange(
		                        geometries[i].TessellatePoints(
			                        Math.Min(Math.Max(
				                        (int) Math.Ceiling(Math.Min(Bounds.X.Magnitude(), Bounds.Y.Magnitude()) / Math.Max(tolerance, KMath.KTolerance.DISTANCE_LOOSE)),
				                        Globals.Globals.LogicalMinimumTessellationRangePerShape
			                        ), Globals.Globals.LogicalMaximumTessellationRangePerShape)
		                        )
	                        );
                        }
                        else if (geometries[i] is BasicEllipse)
                        {
	                        // Create Lines to determine if every point on the circle is in range
	                        Func<Func<BasicLine, BasicLine>, int> attemptToFindCircularPointCount = predicate =>
	                                                                                                {
	                                                                                                    List<BasicLine> arcLines = BasicLine.BuildLineForEverySide(geometries[i], predicate);

	                                                                                                    double smallestLine = arcLines.Min(arcLine => arcLine.Length);

	                                                                                                    int pointCount = (int) Math.Min(Math.Floor(Math.PI * 2.0 / Math.Acos((2.0 * Math.Pow(smallestLine, 2.0) - Math.Pow(Math.Max(tolerance, KMath.KTolerance.DISTANCE_LOOSE), 2.0)) / (2.0 * Math.Pow(smallestLine, 2.0)))), int.MaxValue);

	                                                                                                    return pointCount;
	                                                                                                };

	                        int arcPtCount = attemptToFindCircularPointCount(predicate => predicate);

	                        pointList.AddRange(
		                        geometries[i].TessellatePoints(
			                        Math.Min(Math.Max(
				                        Math.Min(arcPtCount * 2, (int) Math.Ceiling(Math.Min(Bounds.X.Magnitude(), Bounds.Y.Magnitude()) / Math.Max(tolerance, KMath.KTolerance.DISTANCE_LOOSE))),
				                        Globals.Globals.LogicalMinimumTessellationRangePerShape
			                        ), Globals.Globals.LogicalMaximumTessellationRangePerShape)
		                        )
	                        );
                        }
                        else
                        {
	                        pointList.AddRange(
		                        geometries[i].TessellatePoints(
			                        Math.Min(Math.Max(
				                        (int) Math.Ceiling(Math.Min(Bounds.X.Magnitude(), Bounds.Y.Magnitude()) / Math.Max(tolerance, KMath.KTolerance.DISTANCE_LOOSE)),
				                        Globals.Globals.LogicalMinimumTessellationRangePerShape
			                        ), Globals.Globals.LogicalMaximumTessellationRangePerShape)
		                        )
	                        );
                        }

						
					}
				}

				Tuple<BasicPoint, BasicPoint> crosssec1 = pointList.FindExtents(0);
				Tuple<BasicPoint, BasicPoint> crosssec2 = pointList.FindExtents(1);

				BasicPoint origin = new BasicPoint((crosssec1.Item1.X + crosssec1.Item2.X) / 2, (crosssec2.Item1.Y + crosssec2.Item2.Y) / 2, (crosssec1.Item1.Z + crosssec1.Item2.Z) / 2);

				// Setting the Z point to the origin Z
				pointList = pointList.Select(p => new BasicPoint(p.X, p.Y, origin.Z)).ToList();

				Radians theta = FENDETOToolbox.AngleBetweenVectors(StartVector, new BasicVector(StartVector.Plane, 1, 0, 0),  KMath.KTolerance.DISTANCE);
				
				Matrix3x3 matrixx = new Matrix3x3(
                                                 Math.Cos(theta.Radians),
                                                 -Math.Sin(theta.Radians),
                                                 0,
                                                 Math.Sin(theta.Radians),
                                                 Math.Cos(theta.Radians),
                                                 0,
                                                 0,
                                                 0,
                                                 1);


				// Rotate all points to be rotated to the start vector positive x heading
				return pointList.Select(p => matrixx.ApplyTo2DPoint(p - origin) + origin).ToList();
			}
		}

		#region Tesselation

		public List<List<BasicPoint>> BuildTessellation(double tessellationTolerance = double.NaN, bool ignoreHoles = false)
		{
			using (new BasicTopoDurationLogger("TESSELLATE"))
			{
				#if DEBUG
				#endif
				List<List<BasicPoint>> listOfPolylines = new List<List<BasicPoint>>();
				#if DEBUG
				#endif
				List<BasicPoint> pointList = TessellationPoints(edges, tessellationTolerance);
				#if DEBUG
				#endif

				#if DEBUG
				#endif

				if(Globals.Globals.TESSELATIONPOINTSMAX < pointList.Count)
				{
					#if DEBUG
					#endif
					Globals.Globals.TESSELATIONPOINTSMAX = pointList.Count;
					#if DEBUG
					#endif
				}
				else
				{
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				listOfPolylines.Add(pointList);
				#if DEBUG
				#endif

				#if DEBUG
				#endif

				if (ignoreHoles || holes.Count <= 0)
				{
					#if DEBUG
					#endif
					return listOfPolylines;
				}
				else
				{
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				for (int i = 0; i < holes.Count; i++)
				{
					#if DEBUG
					#endif
					pointList = TessellationPoints(holes[i], tessellationTolerance);
					#if DEBUG
					#endif

					#if DEBUG
					#endif

					if(Globals.Globals.TESSELATIONPOINTSMAX < pointList.Count)
					{
						#if DEBUG
						#endif
						Globals.Globals.TESSELATIONPOINTSMAX = pointList.Count;
						#if DEBUG
						#endif
					}
					else
					{
						#if DEBUG
						#endif
					}
                    
					#if DEBUG
					#endif

					listOfPolylines.Add(pointList);
					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif

				return listOfPolylines;
			}
		}
		
		public double CalculateArea()
		{
			double area = 0.0;
			using (new BasicTopoDurationLogger("CALCULATE AREA"))
			{
				#if DEBUG
				#endif
				List<List<BasicPoint>> listOfPolylines = BuildTessellation(KMath.KTolerance.DISTANCE_FLOW);
				#if DEBUG
				#endif

				#if DEBUG
				#endif

				area = Math.Abs(FENDETOToolbox.CalculateApproximateArea(listOfPolylines));

				#if DEBUG
				#endif
			}
			return area;
		}

		#region For GPU

		public List<BasicTriangle> BuildTriangulation(double tessellationTolerance = double.NaN)
		{
			using (new BasicTopoDurationLogger("TESSELLATE FOR GPU"))
			{
				#if DEBUG
				#endif

				#if DEBUG
				#endif
				List<BasicPoint> pointList = BuildTessellation(tessellationTolerance).CleanPoints(KMath.KTolerance.POINT_EPSILON);

				#if DEBUG
				#endif

				#if DEBUG
				#endif

				if(Globals.Globals.TESSELATIONPOINTSMAX < pointList.Count)
				{
					#if DEBUG
					#endif
					Globals.Globals.TESSELATIONPOINTSMAX = pointList.Count;
					#if DEBUG
					#endif
				}
				else
				{
					#if DEBUG
					#endif
				}
                
				#if DEBUG
				#endif

				Tuple<List<BasicPoint>, List<int>> indexed = pointList.BuildIndices(KMath.KTolerance.POINT_EPSILON);

				#if DEBUG
				#endif

				List<uint> indicies = indexed.Item2.Select(index => (uint)index).ToList();

				#if DEBUG
				#endif

                var toReturn = indicies.Concurrent((ao, i, ii) => new BasicTriangle(indexed.Item1[(int) ao], indexed.Item1[(int) indicies[ii + 1]], indexed.Item1[(int) indicies[ii + 2]], true), 3);

                #if DEBUG
                #endif

				return toReturn;
			}
		}

		public void BuildTriangulation(List<BasicPoint> vertices, List<uint> indices, double tessellationTolerance)
		{
			using (new BasicTopoDurationLogger("TESSELLATE FOR GPU"))
			{
				#if DEBUG
				#endif

				#if DEBUG
				#endif
				List<BasicTriangle> triangleAsList = BuildTriangulation(tessellationTolerance);

				#if DEBUG
				#endif
				for (int i = 0; i < triangleAsList.Count; i++)
				{
					#if DEBUG
					#endif

					foreach (var point in triangleAsList[i])
					{
						#if DEBUG
						#endif
						vertices.Add(point);
						#if DEBUG
						#endif
						indices.Add((uint) indices.Count);
						#if DEBUG
						#endif
					}
					#if DEBUG
					#endif
				}
				#if DEBUG
				#endif

				#if DEBUG
				#endif
			}
		}

		#endregion
		
		#endregion

		#endregion

		#region Utility

		#region Serialization

		#region Binary

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Edges", edges);
			info.AddValue("Holes", holes);
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		BasicContour(SerializationInfo info, StreamingContext context)
		{
			// Get the value of the property with the corresponding name.
			this.edges = (ReadOnlyCollection<IBasicGeometry>)info.GetValue("Edges", typeof(ReadOnlyCollection<IBasicGeometry>));
			this.holes = (ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>>)info.GetValue("Holes", typeof(ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>>));
		}

		#endregion

		#region XML Serialization
		
		public XmlSchema GetSchema()
		{
			#if DEBUG
			#endif
			return null;
		}

		static void WriteGeometry(XmlWriter writer, IBasicGeometry geometry)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			IBasicGeometry forSerialization;
			#if DEBUG
			#endif

			switch (geometry)
			{
				#region BasicLine
				case BasicLine _:
				{
					#if DEBUG
					#endif
					writer.WriteStartElement("line");
					#if DEBUG
					#endif
					forSerialization = (BasicLine) geometry;
					#if DEBUG
					#endif

					break;
				}
				#endregion

				#region BasicArc
				case BasicArc _:
				{
					#if DEBUG
					#endif
					writer.WriteStartElement("arc");
					#if DEBUG
					#endif
					forSerialization = (BasicArc) geometry;
					#if DEBUG
					#endif

					break;
				}
				#endregion

				#region BasicCircle
				case BasicCircle _:
				{
					#if DEBUG
					#endif
					writer.WriteStartElement("circle");
					#if DEBUG
					#endif
					forSerialization = (BasicCircle) geometry;
					#if DEBUG
					#endif

					break;
				}
				#endregion

				#region BasicEllipse
				case BasicEllipse _:
				{
					#if DEBUG
					#endif
					writer.WriteStartElement("ellipse");
					#if DEBUG
					#endif
					forSerialization = (BasicEllipse) geometry;
					#if DEBUG
					#endif

					break;
				}
				#endregion

				#region BasicPolyline
				case BasicPolyline _:
				{
					#if DEBUG
					#endif
					writer.WriteStartElement("polyline");
					#if DEBUG
					#endif
					forSerialization = (BasicPolyline) geometry;
					#if DEBUG
					#endif

					break;
				}
				#endregion

				#region null
				default:
					throw new Exception();
				#endregion
			}

			#if DEBUG
			#endif

			XmlSerializer serializeMe = new XmlSerializer(forSerialization.GetType());
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			serializeMe.Serialize(writer, forSerialization);
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			writer.WriteEndElement();
			#if DEBUG
			#endif
		}

		public void WriteXml(XmlWriter writer)
		{
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			#if DEBUG
			#endif

			writer.WriteStartElement("contour");
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			writer.WriteStartElement("edges");
			#if DEBUG
			#endif

			for (int i = 0; i < Edges.Count; i++)
			{
				#if DEBUG
				#endif

				WriteGeometry(writer, Edges[i]);
				#if DEBUG
				#endif
			}
			#if DEBUG
			#endif

			writer.WriteEndElement();
			#if DEBUG
			#endif

			#if DEBUG
			#endif

			writer.WriteStartElement("holes");
			#if DEBUG
			#endif

			for (int i = 0; i < Holes.Count; i++)
			{
				#if DEBUG
				#endif

				writer.WriteStartElement("hole");
				#if DEBUG
				#endif

				for (int j = 0; j < Holes[i].Count; j++)
				{
					#if DEBUG
					#endif
					WriteGeometry(writer, Holes[i][j]);
					#if DEBUG
					#endif
				}
				#if DEBUG
				#endif

				writer.WriteEndElement();
				#if DEBUG
				#endif
			}
			#if DEBUG
			#endif

			writer.WriteEndElement();
			#if DEBUG
			#endif

			#if DEBUG
			#endif
            
			writer.WriteEndElement();
			#if DEBUG
			#endif
		}
        
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public void ReadXml(XmlReader reader)
		{
			#if DEBUG
			#endif
			List<IBasicGeometry> readedEdges = new List<IBasicGeometry>();
			#if DEBUG
			#endif
				
			while (!reader.EOF && (reader.NodeType != XmlNodeType.Element || reader.Name != "edges"))
			{
				#if DEBUG
				#endif
				reader.Read();
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			reader.Read();
			#if DEBUG
			#endif

			bool readingEdges = true;
			while (readingEdges && !reader.EOF)
			{
				#if DEBUG
				#endif

				if (reader.NodeType == XmlNodeType.Element)
				{
					#if DEBUG
					#endif

					switch (reader.Name)
					{
						#region Line
						case "line":
						{
							#if DEBUG
							#endif
							XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicLine));
							#if DEBUG
							#endif
							reader.ReadStartElement();
							readedEdges.Add((BasicLine) deserializeMe.Deserialize(reader));
							#if DEBUG
							#endif

							break;
						}
						#endregion

						#region Arc
						case "arc":
						{
							#if DEBUG
							#endif
							XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicArc));
							#if DEBUG
							#endif
							reader.ReadStartElement();
							readedEdges.Add((BasicArc) deserializeMe.Deserialize(reader));
							#if DEBUG
							#endif

							break;
						}
						#endregion

						#region Circle
						case "circle":
						{
							#if DEBUG
							#endif
							XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicCircle));
							#if DEBUG
							#endif
							reader.ReadStartElement();
							readedEdges.Add((BasicCircle) deserializeMe.Deserialize(reader));
							#if DEBUG
							#endif

							break;
						}
						#endregion

						#region Ellipse
						case "ellipse":
						{
							#if DEBUG
							#endif
							XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicEllipse));
							#if DEBUG
							#endif
							reader.ReadStartElement();
							readedEdges.Add((BasicEllipse) deserializeMe.Deserialize(reader));
							#if DEBUG
							#endif

							break;
						}
						#endregion

						#region Polyline
						case "polyline":
						{
							#if DEBUG
							#endif
							XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicPolyline));
							#if DEBUG
							#endif
							reader.ReadStartElement();
							readedEdges.Add((BasicPolyline) deserializeMe.Deserialize(reader));
							#if DEBUG
							#endif

							break;
						}
						#endregion

						#region
						default:
							#if DEBUG
							#endif
							readingEdges = false;
							break;
						#endregion
					}

					#if DEBUG
					#endif
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "edges")
				{
					#if DEBUG
					#endif
					readingEdges = false;
				}
				else
				{
					#if DEBUG
					#endif
					reader.Read();
				}

				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			var readedHoles = new List<List<IBasicGeometry>>();
			#if DEBUG
			#endif

			while (!reader.EOF && (reader.NodeType != XmlNodeType.Element || reader.Name != "holes"))
			{
				#if DEBUG
				#endif
				reader.Read();
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			if (reader.EOF || reader.IsEmptyElement)
			{
				#if DEBUG
				#endif

				this.edges = new ReadOnlyCollection<IBasicGeometry>(readedEdges);
				#if DEBUG
				#endif
			    this.holes = new ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>>(new List<ReadOnlyCollection<IBasicGeometry>>());
			    
				#if DEBUG
				#endif
				return;
			}
			else
			{
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif

			reader.Read();
			#if DEBUG
			#endif

			while (!reader.EOF && (reader.NodeType != XmlNodeType.EndElement || !reader.Name.Equals("holes")))
			{
				#if DEBUG
				#endif

				if (reader.NodeType != XmlNodeType.Element || reader.Name != "hole")
				{
					#if DEBUG
					#endif
					reader.Read();
					continue;
				}

				List<IBasicGeometry> theHole = new List<IBasicGeometry>();
				#if DEBUG
				#endif

				bool readingHole = !reader.IsEmptyElement;
				reader.Read();
				#if DEBUG
				#endif
					
				while (readingHole && !reader.EOF)
				{
					#if DEBUG
					#endif

					if (reader.NodeType == XmlNodeType.Element)
					{
						#if DEBUG
						#endif

						switch (reader.Name)
						{
							#region Line
							case "line":
							{
								#if DEBUG
								#endif
								XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicLine));
								#if DEBUG
								#endif
								reader.ReadStartElement();
								theHole.Add(
									(BasicLine) deserializeMe.Deserialize(reader)
								);
								#if DEBUG
								#endif

								break;
							}
							#endregion

							#region Arc
							case "arc":
							{
								#if DEBUG
								#endif
								XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicArc));
								#if DEBUG
								#endif
								reader.ReadStartElement();
								theHole.Add(
									(BasicArc) deserializeMe.Deserialize(reader)
								);
								#if DEBUG
								#endif

								break;
							}
							#endregion

							#region Circle
							case "circle":
							{
								#if DEBUG
								#endif
								XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicCircle));
								#if DEBUG
								#endif
								reader.ReadStartElement();
								theHole.Add(
									(BasicCircle) deserializeMe.Deserialize(reader)
								);
								#if DEBUG
								#endif

								break;
							}
							#endregion

							#region Ellipse
							case "ellipse":
							{
								#if DEBUG
								#endif
								XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicEllipse));
								#if DEBUG
								#endif
								reader.ReadStartElement();
								theHole.Add(
									(BasicEllipse) deserializeMe.Deserialize(reader)
								);
								#if DEBUG
								#endif

								break;
							}
							#endregion

							#region Polyline
							case "polyline":
							{
								#if DEBUG
								#endif
								XmlSerializer deserializeMe = new XmlSerializer(typeof(BasicPolyline));
								#if DEBUG
								#endif
								reader.ReadStartElement();
								theHole.Add(
									(BasicPolyline) deserializeMe.Deserialize(reader)
								);
								#if DEBUG
								#endif

								break;
							}
							#endregion

							#region
							default:
								#if DEBUG
								#endif
								readingHole = false;
								break;
							#endregion
						}
					}
					else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "hole")
					{
						#if DEBUG
						#endif
						readingHole = false;
					}
					else
					{
						#if DEBUG
						#endif
						reader.Read();
					}

					#if DEBUG
					#endif
				}

				#if DEBUG
				#endif
				readedHoles.Add(theHole);
				#if DEBUG
				#endif
			}

			#if DEBUG
			#endif
            
			this.edges = new ReadOnlyCollection<IBasicGeometry>(readedEdges);
			#if DEBUG
			#endif
			this.holes = new ReadOnlyCollection<ReadOnlyCollection<IBasicGeometry>>(readedHoles.Select(h => new ReadOnlyCollection<IBasicGeometry>(h)).ToList());
			#if DEBUG
			#endif
		}

		#endregion

		#region Test Case Support
		[MethodImpl(MethodImplOptions.NoInlining)]
    public ITestCaptureSupport CreateFrom(BinaryReader reader)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BinarySerializeOut(BinaryWriter writer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string BinarySerializeOut()
		{
      return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public static BasicContour BinarySerializeFrom(string sourceFilename)
        {
            return null;
        }
		#endregion
        

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string AsTestConstructor()
		{
            return null;
		}
		#endregion
		#endregion
    }
}
