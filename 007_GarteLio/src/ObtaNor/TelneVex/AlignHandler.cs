/*
 * Aligns two edges of the same parent so that the first picked edge moves toward the line of the
 * second. HandlePick reads both edges' global endpoints and passes them to GetIntersection, which
 * finds where the two lines pass closest and the angles involved. From those angles it places one
 * point along start1→start2 and one along end1→end2. Parts 0 and 1 of the first edge are then
 * replaced at those points, keeping the old radius and chamfer settings, and the overlay is
 * refreshed through the EndUpdate delegate. Degrees supplies every angle in degrees.
 */
using System;
using FenreLor;
using NWDSolid;
using static NWDSolid.Utilities;
using ObtaNor.TelneVex.Properties;
using TelneVex;

namespace ObtaNor.TelneVex {
    class AlignHandler : AbstractPickHandler {
        /// <summary>
        /// Help text for each pick step, in the same order as the two Edge slots in Constraints:
        /// the edge to move first, then the stationary edge.
        /// </summary>
        static readonly string[] pickSteps = new string[] { Resources.Select_the_edge_to_move, Resources.Select_the_stationary_edge };
        public override string CommandName {
            get { return Resources.Align_colinear; }
        }
        public override string CommandNamePublic {
            get { return Resources.Align_colinear; }
        }
        #region implement abstracts
        protected override string[] HelpSteps {
            get { return pickSteps; }
        }
        /// <summary>
        /// Two pick slots that each accept only an Edge, so a complete pick list holds the moving
        /// edge at index 0 and the stationary edge at index 1.
        /// </summary>
        public override Type[][] Constraints { get { return new Type[][] { new[] { typeof(Edge) }, new[] { typeof(Edge) } }; } }

        public override bool HandlePick(PickList pickList, bool doCopy = false) {
            History.Log(string.Format("HandlePick {0}: {1}", this.CommandName, pickList));
            // The overlay's EndUpdate held as a delegate: it is passed to each ReplacePart and
            // invoked once more after both replacements.
            Undoable.EmptyEvent emptyEvent = HUD.Instance.Overlay.EndUpdate;
            // Only a two-edge pick changes anything; any other count, edges with different
            // parents, or near-parallel lines leave the model as it was, and true is returned in
            // every case.
            switch(pickList.Count) {
                case 2: {
                    Edge a1 = (Edge)pickList.PickedElementList[0];
                    Edge a2 = (Edge)pickList.PickedElementList[1];
                    // Both edges must share a parent; the replacements below change only a1.
                    if((a1 != null) && (a2 != null) && (a1.Parent == a2.Parent)) {
                        Vector3D start1 = a1.GlobalStart;
                        Vector3D start2 = a2.GlobalStart;
                        Vector3D end1 = a1.GlobalEnd;
                        Vector3D end2 = a2.GlobalEnd;
                        double distStart = Vector3D.Length(start2 - start1);
                        double distEnd = Vector3D.Length(end2 - start1);
                        double angle, angle1, angle2;
                        Vector3D intersectionPos;
                        // Edge 2 is passed as the a line and edge 1 as the b line, so angle1 is
                        // measured at start1 between start1→start2 and start1→crossing, and angle2
                        // is measured the same way at end1.
                        if(GetIntersection(start2, end2, start1, end1, out angle, out angle1, out angle2, out intersectionPos)) {
                            double radAngle1 = Utilities.Functions.DegToRad(angle1);
                            double cosBase = Math.Cos(Utilities.Functions.DegToRad(angle));
                            // The step along start1→start2 is |start2 −
                            // start1|·cos(angle1)/cos(angle). Example: with angle1 = angle = 60°
                            // and |start2 − start1| = 10, the factor is 0.5/0.5, so point1 lands
                            // exactly on start2.
                            Vector3D point1 = start1 + (Vector3D.Normalize(start2 - start1) * Math.Cos(Utilities.Functions.DegToRad(angle1)) * (Vector3D.Length(start2 - start1) / cosBase));
                            // Same construction for the other end, stepping from end1 toward end2
                            // by |end2 − end1|·cos(angle2)/cos(angle).
                            Vector3D point2 = end1 + (Vector3D.Normalize(end2 - end1) * Math.Cos(Utilities.Functions.DegToRad(angle2)) * (Vector3D.Length(end2 - end1) / cosBase));

                            // Part 0 is replaced by an element at point1 that copies the radius
                            // and chamfer settings of the old part 0, which must be a Vertex or
                            // the cast throws; the vertex lists come from InvisibleVertexInsert
                            // between point1 and start2.
                            a1.ReplacePart(0,  // ListIndex
                                new Edge(point1, // ListVertex
                                    ((Vertex)a1.Parts[0]).RadiusMode, ((Vertex)a1.Parts[0]).Radius, ((Vertex)a1.Parts[0]).RadiusSample,
                                    ((Vertex)a1.Parts[0]).ChamferMode, ((Vertex)a1.Parts[0]).ChamferAngle, ((Vertex)a1.Parts[0]).ChamferSample),
                                Edge.InvisibleVertexInsert(point1, start2), // ListVertexList
                                Edge.InvisibleVertexInsert(point1, start2), // ReplaceVertexList
                                false,  // IsCopy
                                emptyEvent
                                );

                            // Same replacement for part 1 at point2, reading its settings from the
                            // old part 1 and building the lists between point2 and end2.
                            a1.ReplacePart(1,  // ListIndex
                                new Edge(point2, // ListVertex
                                    ((Vertex)a1.Parts[1]).RadiusMode, ((Vertex)a1.Parts[1]).Radius, ((Vertex)a1.Parts[1]).RadiusSample,
                                    ((Vertex)a1.Parts[1]).ChamferMode, ((Vertex)a1.Parts[1]).ChamferAngle, ((Vertex)a1.Parts[1]).ChamferSample),
                                Edge.InvisibleVertexInsert(point2, end2), // ListVertexList
                                Edge.InvisibleVertexInsert(point2, end2), // ReplaceVertexList
                                false,  // IsCopy
                                emptyEvent
                                );

                            emptyEvent.Invoke(this, null);
                        }
                    }
                    break;
                }
            }
            return (true);
        }

        /// <summary>
        /// Where the lines through (a1, a2) and (b1, b2) cross (the midpoint of their closest
        /// points), the angle between them, and the angles at b1 and b2 between the way to a1 and
        /// a2 and the way to the crossing (degrees). False for parallel lines, which never cross.
        /// </summary>
        private static bool GetIntersection(Vector3D a1, Vector3D a2, Vector3D b1, Vector3D b2, out double angle, out double angle1, out double angle2, out Vector3D intersectionPos)
        {
            Vector3D u = Vector3D.Normalize(a2 - a1), v = Vector3D.Normalize(b2 - b1), w = a1 - b1;
            double uv = Vector3D.Dot(u, v), denominator = 1 - uv * uv;
            angle = angle1 = angle2 = 0;
            intersectionPos = a1;
            // 1 − uv² is sin² of the angle between the unit directions, so lines within about 1e-6
            // radians of parallel are rejected; the out angles then stay 0 and intersectionPos
            // stays a1.
            if (denominator < 1e-12)
                return false;
            // s and t minimise the distance between a1 + u·s and b1 + v·t; with unit u and v, the
            // normal equations reduce to these two quotients over sin².
            double s = (uv * Vector3D.Dot(v, w) - Vector3D.Dot(u, w)) / denominator;
            double t = (Vector3D.Dot(v, w) - uv * Vector3D.Dot(u, w)) / denominator;
            // For skew lines the two closest points differ, so their midpoint serves as the
            // crossing; for lines that meet, the two points coincide.
            intersectionPos = ((a1 + u * s) + (b1 + v * t)) * 0.5;
            angle = Degrees(u, v);
            angle1 = Degrees(a1 - b1, intersectionPos - b1);
            angle2 = Degrees(a2 - b2, intersectionPos - b2);
            return true;
        }

        private static double Degrees(Vector3D a, Vector3D b)
        {
            double cos = Vector3D.Dot(Vector3D.Normalize(a), Vector3D.Normalize(b));
            // The cosine is clamped to [−1, 1] because rounding can push the dot of two unit
            // vectors slightly past 1, where Math.Acos returns NaN. For example, 1.0000000002
            // becomes 1 and gives 0°.
            return Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 180 / Math.PI;
        }
        #endregion implement abstracts

        public class MakeEdgesColinearMenuItem : PMToolStripMenuItem {
            static readonly string defaultText = Resources.Align_colinear;
            static readonly string defaultTip = "";
            /// <summary>
            /// Static, so setting BeforeImage or AfterImage on any instance changes the image that
            /// every instance returns.
            /// </summary>
            static System.Drawing.Image beforeImage = Resources.MakeEdgesColinearBefore;
            static System.Drawing.Image afterImage = Resources.MakeEdgesColinearAfter;

            override public System.Drawing.Image BeforeImage {
                get { return (beforeImage); }
                set { beforeImage = value; }
            }

            override public System.Drawing.Image AfterImage {
                get { return (afterImage); }
                set { afterImage = value; }
            }
        }

    }
}
