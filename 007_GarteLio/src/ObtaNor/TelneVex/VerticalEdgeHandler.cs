/*
 * Makes picked edges run along the vertical of the current view. HandlePick gets that vertical by
 * rotating the unit z axis with the inverse of the axes camera's orientation. For each picked
 * edge, one or two, it calls ModifyEdges with the edge's global start and end and those points
 * shifted by the vertical. ModifyEdges keeps the start, projects the old end onto the vertical
 * line through it, and replaces the edge's last part there, keeping the old vertex's radius and
 * chamfer settings.
 */
using System;
using FenreLor;
using NWDSolid;
using static NWDSolid.Utilities;
using ObtaNor.TelneVex.Properties;
using TelneVex;

namespace ObtaNor.TelneVex {
    class VerticalEdgeHandler : AbstractPickHandler {
        static readonly string[] pickSteps = new string[] { Resources.Select_the_line_to_make_vertic };
        public override string CommandName {
            get { return Resources.Make_vertical; }
        }
        public override string CommandNamePublic {
            get { return Resources.Make_vertical; }
        }
        #region implement abstracts
        protected override string[] HelpSteps {
            get { return pickSteps; }
        }
        /// <summary>
        /// One pick slot of type Edge, though HandlePick also handles a two-edge list.
        /// </summary>
        public override Type[][] Constraints { get { return new Type[][] { new[] { typeof(Edge) } }; } }

        public override bool HandlePick(PickList pickList, bool doCopy = false) {
            History.Log(string.Format("HandlePick {0}: {1}", this.CommandName, pickList));
            Undoable.EmptyEvent emptyEvent = HUD.Instance.Overlay.EndUpdate;
            // find the vertical direction - some edges may not be exactly vertical
            var cam = HUD.Instance.Overlay.CameraForAxes.MyCameraVector;
            // The unit z vector is rotated by the inverse of the camera rotation, so the direction
            // used as vertical follows the current view rather than the model's own z axis.
            var opposite = Quaternion.SafeInverse(cam);
            var verticalbase = new Vector3D(0, 0, 1);
            var vertical = opposite * verticalbase;
            switch (pickList.Count) {  // the tool class prevents anything else
                case 1: {
                        Edge a1 = (Edge)pickList.PickedElementList[0];
                        // Only the offset direction matters here: ModifyEdges normalises startHigh
                        // − startLow, so vertical need not be unit length.
                        ModifyEdges(a1, a1.GlobalStart, a1.GlobalStart + vertical, a1.GlobalEnd, a1.GlobalEnd + vertical);
                        break;
                    }
                case 2: {
                        Edge a1 = (Edge)pickList.PickedElementList[0];
                        Edge a2 = (Edge)pickList.PickedElementList[1];
                        // Both edges are straightened along the same vertical, first a1, then a2.
                        ModifyEdges(a1, a1.GlobalStart, a1.GlobalStart + vertical, a1.GlobalEnd, a1.GlobalEnd + vertical);
                        ModifyEdges(a2, a2.GlobalStart, a2.GlobalStart + vertical, a2.GlobalEnd, a2.GlobalEnd + vertical);
                    }
                    break;
            }
            return (true);
        }
        /// <summary>
        /// Makes the edge run along the vertical: its start stays and its end goes to the point of
        /// the vertical line through the start (startLow, startHigh) level with the old end (endLow;
        /// endHigh is the vertical through the end).
        /// </summary>
        private void ModifyEdges(Edge edge, Vector3D startLow, Vector3D startHigh, Vector3D endLow, Vector3D endHigh)
        {
            // Normalised so that the dot product below is a plain length along the vertical.
            Vector3D up = Vector3D.Normalize(startHigh - startLow);
            // Projects the old end onto the vertical line through the start. Example: start
            // (0,0,0), old end (3,4,5) and up (0,0,1) give a dot of 5 and a new end of (0,0,5); an
            // end level with the start collapses onto the start.
            Vector3D end = startLow + up * Vector3D.Dot(endLow - startLow, up);
            // The last part is the edge's end vertex; it must be a Vertex or the cast throws.
            Vertex old = (Vertex)edge.Parts[edge.Parts.Count - 1];
            // The last part is replaced by an element at the projected end that keeps the old
            // radius and chamfer settings, with vertex lists from InvisibleVertexInsert between
            // the new end and the old end, and the overlay refresh passed as the event.
            edge.ReplacePart(edge.Parts.Count - 1,
                new Edge(end, old.RadiusMode, old.Radius, old.RadiusSample, old.ChamferMode, old.ChamferAngle, old.ChamferSample),
                Edge.InvisibleVertexInsert(end, endLow),
                Edge.InvisibleVertexInsert(end, endLow),
                false,
                HUD.Instance.Overlay.EndUpdate);
        }
        #endregion implement abstracts

        public class VerticalEdgeMenuItem : PMToolStripMenuItem {
            static readonly string defaultText = "Vertical";
            static readonly string defaultTip = "";
            /// <summary>
            /// Static images shared by every instance of this menu item.
            /// </summary>
            static System.Drawing.Image beforeImage = Resources.MakeEdgeVerticalBefore; 
            static System.Drawing.Image afterImage = Resources.MakeEdgeVerticalAfter; 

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
