/*
 * Cuts a closed source contour against a trim geometry and rebuilds the contour from the pieces it
 * keeps. TrimToGeometry inflates the trim geometry into a band, separates it from the source with
 * a boolean, keeps the two-vertex pieces, and shortens a piece whose two vertices lie close
 * together. It then keeps the pieces that are still closed and gathers parameters where offset
 * copies of the trim segments meet them. Sections of the source between well-separated parameters
 * are added, and pieces inside the trim outline can be dropped. The private helpers work on the
 * same lists of cuttings and TParameter values.
 */
using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValbeRen
{
    public static class Trim
    {
        /// <summary>
        /// Returns null when the boolean yields nothing or no trim parameter is found. The final
        /// "as" cast also gives null if the joined series is not a BasicContour.
        /// </summary>
        public static BasicContour TrimToGeometry(BasicContour source, double gapTolerance, IBasicGeometry trimGeometry, bool removeLeft)
        {
            //Inflate and seek intersections
            List<List<IBasicGeometry>> toTest = new List<List<IBasicGeometry>>();
            // The band is sized by the source's own inflate and deflate vectors.
            List<IBasicGeometry> inflatedTrimGeometry = trimGeometry.InflateToClosed(source.InflateVector, source.DeflateVector);

            // The source is the first group and the inflated trim groups follow it, so the boolean
            // separates the source from every trim group.
            toTest.Add(new List<IBasicGeometry>(source));
            toTest.AddRange(inflatedTrimGeometry.GetInflated(source.InflateVector, source.DeflateVector));

            //Trim with intersections
            List<List<IBasicGeometry>> cuttings = EntityToEntityBoolean.GetBooledSeparated(toTest);

            if(cuttings == null || cuttings.Count == 0)
            {
                return null;
            }
            
            // Each RemoveAt is paired with i-- so the item that slides into slot i is still
            // tested; only pieces with exactly two vertices survive.
            for (int i = 0; i < cuttings.Count; i++)
            {
                List<BasicPoint> vertex = cuttings[i].GetVertex();
                if (vertex == null || vertex.Count != 2)
                {
                    cuttings.RemoveAt(i);
                    i--;
                }
            }

            //Gap Very Close Too Segment
            foreach (List<IBasicGeometry> cutting in cuttings)
            {
                List<BasicPoint> vertex = cutting.GetVertex();
                // GapSegments replaces entries of this cutting in place, using the vertices read
                // just before.
                GapSegments(vertex, gapTolerance, cutting);
            }

            // The closure test runs after gapping and uses the same tolerance.
            for (int i = 0; i < cuttings.Count; i++)
            {
                List<BasicPoint> vertex = cuttings[i].GetVertex();

                if (!vertex.GetIsClosed(gapTolerance))
                {
                    cuttings.RemoveAt(i);
                    i--;
                }
            }

            //Detect All Trims Vector
            List<TParameter> trimVerticesAtProjection = null;
            foreach (IBasicGeometry segment in trimGeometry)
            {
                // Each trim segment is offset by gapTolerance to both sides along GetOrthogonalY
                // of its direction, and parameters from both copies are collected.
                BasicVector inflateVector = segment.Direction.GetOrthogonalY;
                IBasicGeometry inflated0 = segment.GetInflated(inflateVector *  gapTolerance);
                IBasicGeometry inflated1 = segment.GetInflated(-inflateVector * gapTolerance);
                List<TParameter> temporalVerticesAtProjection = cuttings.GetParameters(inflated0, false, false);
                temporalVerticesAtProjection.AddRange(cuttings.GetParameters(inflated1, false, false));
                // The list stays null until the first segment. An empty trimGeometry therefore
                // reaches the null return below.
                if (trimVerticesAtProjection == null)
                {
                    trimVerticesAtProjection = new List<TParameter>(temporalVerticesAtProjection);
                }
                else
                {
                    trimVerticesAtProjection.AddRange(temporalVerticesAtProjection);
                }
            }

            if (trimVerticesAtProjection == null || trimVerticesAtProjection.Count == 0)
            {
                return null;
            }

            //remove duplications in params
            List<TParameter> ordonedTrimVerticesAtProjection = trimVerticesAtProjection.OrderBy(x => x.T).ToList();

            int index = 1;
            // Each value is compared with the last value kept, so T values 0.2, 0.2000005 and 1.5
            // reduce to 0.2 and 1.5.
            while(index < ordonedTrimVerticesAtProjection.Count)
            {
                if (Math.Abs(ordonedTrimVerticesAtProjection[index].T - ordonedTrimVerticesAtProjection[index - 1].T) < 1.0E-06)
                {
                    ordonedTrimVerticesAtProjection.RemoveAt(index);
                }
                else
                {
                    index++;
                }
            }

            index = 0;
            // Consecutive parameters are paired. With 0.2, 1.5 and 2.0, the gap 1.3 adds the
            // source section from 0.2 to 1.5, while the gap 0.5 adds nothing. The last value has
            // no partner and ends the loop.
            while (index < ordonedTrimVerticesAtProjection.Count)
            {
                double? nextValue = null;
                if(index + 1 < ordonedTrimVerticesAtProjection.Count)
                {
                    nextValue = ordonedTrimVerticesAtProjection[index + 1].T;
                }
                if (nextValue.HasValue)
                {
                    if (Math.Abs(ordonedTrimVerticesAtProjection[index].T - nextValue.Value) >= 0.999999)
                    {
                        IBasicGeometry keptGeometry = source.GetParametrics(ordonedTrimVerticesAtProjection[index].T, nextValue.Value);
                        // The section is appended after the surviving cuttings.
                        cuttings.Add(keptGeometry.ToBasicContourSegment());
                    }
                    index++;
                }
                else
                {
                    index = ordonedTrimVerticesAtProjection.Count;
                }
            }

            //Remove Containing
            if (removeLeft)
            {
                // The decoupled points of each trim element are merged by ResultFromManyToFewPoint
                // into one outline, and any cutting whose vertices that outline contains is
                // removed.
                List<List<BasicPoint>> vertices = new List<List<BasicPoint>>();

                trimGeometry.ForEach(element => { List<BasicPoint> vert = element.GetDecupled().Select(x => (BasicPoint)x).ToList(); vertices.Add(vert); });
                List<BasicPoint> vertice = vertices.ResultFromManyToFewPoint();

                for (int i = 0; i < cuttings.Count; i++)
                {
                    if (vertice.GetContains(cuttings[i].GetVertex()))
                    {
                        cuttings.RemoveAt(i);
                        i--;
                    }
                }
            }
            return IBasicGeometry.CreateGeometrySeries(cuttings) as BasicContour;
        }

        /// <summary>
        /// Both lists of vertices are read through Excepting: the "starts" list leaves out index 0
        /// and the "ends" list leaves out the last index. If startEnd is among the ends, or there
        /// is only one cutting, the trim piece goes to the front. Otherwise, if it is among the
        /// starts, it goes to the end; otherwise nothing is inserted.
        /// </summary>
        private static void InsertTrimGeometry(List<List<IBasicGeometry>> cuttings, List<IBasicGeometry> localTrimGeometry, List<BasicPoint> startEnd, double gapTolerance)
        {
            List<BasicPoint> cuttingStarts = cuttings.Excepting("BiliBoutBalADD", new List<int>(new int[] { 0 })).GetVertex(out _);
            List<BasicPoint> cuttingEnds = cuttings.Excepting("BiliBoutBalADD", new List<int>(new int[] { cuttings.Count - 1 })).GetVertex(out _);

            if ((cuttingEnds.GetContains(startEnd) || cuttings.Count == 1))
            {
                cuttings.Insert(0, localTrimGeometry);
            }
            else if (cuttingStarts.GetContains(startEnd) || cuttings.Count == 1)
            {
                cuttings.Add(localTrimGeometry);
            }
        }

        /// <summary>
        /// Compares how far the Start points of the first and last trim pieces are from startEnd
        /// with how far their End points are. For example, Start distances 5 and 3 sum to 8 and End
        /// distances 2 and 1 sum to 3; since 8 &gt; 3 a valid call keeps index 0. The flag is true
        /// exactly when index 0 is returned, and valid=false swaps the choice.
        /// </summary>
        private static int GetIndexToKeep(List<BasicPoint> startEnd, List<IBasicGeometry> localTrimGeometry, bool valid, out bool sensIn0FirstLocalTrimGeometry1)
        {
            int toKeep;

            double start = ((BasicPoint)localTrimGeometry.First().Start).GetDistanceTo(startEnd[0]);
            double startEndSwaped = ((BasicPoint)localTrimGeometry.First().End).GetDistanceTo(startEnd[0]);
            double end = ((BasicPoint)localTrimGeometry.Last().End).GetDistanceTo(startEnd[1]);
            double endStartSwaped = ((BasicPoint)localTrimGeometry.Last().Start).GetDistanceTo(startEnd[1]);

            if (start + endStartSwaped > end + startEndSwaped)
            {
                if (valid)
                {
                    toKeep = 0;
                    sensIn0FirstLocalTrimGeometry1 = true;
                }
                else
                {
                    toKeep = localTrimGeometry.Count - 1;
                    sensIn0FirstLocalTrimGeometry1 = false;
                }
            }
            else
            {
                if (valid)
                {
                    toKeep = localTrimGeometry.Count - 1;
                    sensIn0FirstLocalTrimGeometry1 = false;
                }
                else
                {
                    toKeep = 0;
                    sensIn0FirstLocalTrimGeometry1 = true;
                }
            }

            return toKeep;
        }

        /// <summary>
        /// Every cutting index that FilterCrossings returns for the two startEnd points is replaced
        /// by its Inverted copy.
        /// </summary>
        private static void InvertCrossings(List<List<IBasicGeometry>> cuttings, List<BasicPoint> startEnd, bool flgWay)
        {
            List<int> toChange = cuttings.FilterCrossings(new List<BasicPoint>(new BasicPoint[] { startEnd[0], startEnd[1] }), false, null);
            toChange.ForEach(index => cuttings[index] = cuttings[index].Inverted());
        }

        /// <summary>
        /// The startEnd line is rotated by the components of the first kept piece's rotated
        /// direction, and the flag is set when its XY angle exceeds 3.1415. The result is true when
        /// valid is true or the flag is set.
        /// </summary>
        private static bool GetWay(List<BasicPoint> startEnd, bool valid, List<IBasicGeometry> toKeep)
        {
            BasicLine forSort = new BasicLine(startEnd[0], startEnd[1]);
            BasicVector rot = toKeep[0].Direction;
            rot = rot.GetRotatedY();
            forSort.RotateY(rot.I);
            forSort.RotateZ(rot.J);
            bool flgWay = forSort.Direction.GetAngleBetweenXY() > 3.1415;
            return valid || flgWay;
        }

        /// <summary>
        /// Vertex groups are merged by ResultFromManyToFewPoints, and groups whose
        /// GetDistanceBetweenCenter is under 0.001 are marked. Each contour loses the vertices
        /// found in a marked group and is removed unless exactly two remain.
        /// </summary>
        private static void RemoveTinyContours(List<List<IBasicGeometry>> cutting)
        {
            //test en double pour supprimer les entitiés trop petites (bug de trim)s

            //Move To Envelope
            List<List<BasicPoint>> cuttingPointsToTest = new List<List<BasicPoint>>();
            
            cutting.ForEach(contour => 
            {
                List<BasicPoint> vertex = contour.GetVertex();
                cuttingPointsToTest.Add(vertex);
            });

            cuttingPointsToTest = cuttingPointsToTest.ResultFromManyToFewPoints();

            List<List<BasicPoint>> pointsToDelete = new List<List<BasicPoint>>();

            foreach(List<BasicPoint> pointToTest in cuttingPointsToTest)
            {
                if (pointToTest.GetDistanceBetweenCenter() < 0.001)
                {
                    pointsToDelete.Add(pointToTest);
                }
            }

            for (int i = 0; i < cutting.Count; i++)
            {
                List<BasicPoint> vertex = cutting[i].GetVertex().Where(x => !pointsToDelete.Any(element => element.Contains(x))).ToList();
                if (vertex == null || vertex.Count != 2)
                {
                    cutting.RemoveAt(i);
                    i--; 
                }
            }
        }

        /// <summary>
        /// For consecutive vertices no more than ten times gapTolerance apart, both branches make
        /// the same cut: segment i-1 keeps parameters 0 to 0.99 and segment i keeps 0.01 to 1. With
        /// tolerance 0.1, vertices 0.5 apart are cut. This relies on vertex i matching cutting
        /// entry i.
        /// </summary>
        private static void GapSegments(List<BasicPoint> vertex, double gapTolerance, List<IBasicGeometry> cutting)
        {
            for (int i = 1; i < vertex.Count - 0; i++)
            {
                BasicPoint vertexPoint = vertex[i];
                double dist = vertexPoint.GetDistanceTo(vertex[i - 1]);
                if (dist <= gapTolerance)
                {
                    cutting[i - 1] = cutting[i - 1].GetParametrics(0, 0.99);
                    cutting[i] = cutting[i].GetParametrics(0.01, 1);
                }
                else if (dist <= gapTolerance * 10)
                {
                    cutting[i - 1] = cutting[i - 1].GetParametrics(0, 0.99);
                    cutting[i] = cutting[i].GetParametrics(0.01, 1);
                }
            }
        }

        private static void RemoveOpposedParameters(List<TParameter> outKey)
        {
            List<int> indexToRemove = new List<int>();

            for (int i = 0; i < outKey.Count - 1; i++)
            {
                for (int ii = i+1;ii < outKey.Count - 1; ii++)
                {
                    if (outKey[i].I == outKey[ii].I &&
                        ((outKey[i + 1].T <= outKey[i].T && outKey[ii].T <= outKey[ii + 1].T) || (outKey[ii].T <= outKey[ii + 1].T && outKey[i + 1].T <= outKey[i].T)))
                    {
                        indexToRemove.Add(i);
                        break;
                    }
                }
            }

            foreach(int index in indexToRemove.OrderByDescending(element => element))
            {
                outKey.RemoveAt(index);
            }
        }

        /// <summary>
        /// Parameters are gathered per trim segment from all cuttings, then passed through
        /// RemoveOpposedParameters.
        /// </summary>
        private static List<TParameter> GetTrimParameters(List<List<IBasicGeometry>> cuttings, IBasicGeometry trimGeometry)
        {
            List<TParameter> trimVerticesAtProjection = new List<TParameter>();

            foreach (IBasicGeometry segment in trimGeometry)
            {
                List<TParameter> cuttingLocal = cuttings.GetParameters(segment);
                trimVerticesAtProjection.AddRange(cuttingLocal);
            }

            RemoveOpposedParameters(trimVerticesAtProjection);

            return trimVerticesAtProjection;
        }
    }
}
