using System.Collections.Generic;
using PririRen;
using GarviZo;
using PelleVio;
using ValtaVel;

namespace ObveRex
{
    /// <summary>
    /// The nq specifier shows the DebuggerDisplay string without surrounding quotes.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class EdgeProfile
    {
        IBasicGeometry edge;    // Edge to apply; XLine or XLineBase
        List<IBasicGeometry> profile;   // profile is a tree (structure represented as list) of basic geometries, in order and positive coordinates
        List<IBasicLine> trimProfileStart;  // trimming geometries for start of edge
        List<IBasicLine> trimProfileEnd;    // trimming geometries for end of edge
        List<IBasicLine> trimProfileEdge;   // trimming geometries for edge
        /// <summary>
        /// Half the thickness on each side means a value of 2 pads 1 up and 1 down.
        /// </summary>
        double           thickness; // the thickness of the edge;  Thus half goes up, half goes down. (padding)
        BasicPlane       sourcePlane; // in which the edge lived, and also points the local z-axis.

        public IBasicGeometry Edge { get { return edge; } set { edge = value; } } // Edge to apply; XLine or XLineBase
        public List<IBasicGeometry> Profile { get { return profile; } set { profile = value; } }   // profile is a tree (structure represented as list) of basic geometries, in order and positive coordinates
        public List<IBasicLine> TrimProfileStart { get { return trimProfileStart; } set { trimProfileStart = value; } }  // trimming geometries for start of edge
        public List<IBasicLine> TrimProfileEnd { get { return trimProfileEnd; } set { trimProfileEnd = value; } }    // trimming geometries for end of edge
        public List<IBasicLine> TrimProfileEdge { get { return trimProfileEdge; } set { trimProfileEdge = value; } }   // trimming geometries for edge

        #region Debug
        string DebuggerDisplay => null;
        #endregion

        /// <summary>
        /// Thickness and source plane are given only here; no property exposes them.
        /// </summary>
        public EdgeProfile(IBasicGeometry edge, BasicPlane sourcePlane, double thickness)
        {
            this.edge = edge;
            this.sourcePlane = sourcePlane;
            this.thickness = thickness;
        }

        public void BuildEdgeProfile()
        {
        }

        public void UpdateTrimProfile()
        {
        }

        /// <summary>
        /// Takes the neighbouring profile, so a chain of edges is trimmed pairwise.
        /// </summary>
        public void Trim(EdgeProfile next)
        {
        }

        public List<BasicTriangle> BuildTriangles()
        {
            // Tesselation target shared by the local functions below.
            BasicTesselation tess = new BasicTesselation();
            
            void AddEdge(IBasicGeometry geometry) {}

            void AddPolygon(BasicLine line)
            {
                        // The parameter named tess hides the outer tesselation; inside AddLine,
                        // tess means the line.
                        void AddLine(BasicLine tess) {}
            }

            void EdgeInProfileOrEqualsEdge(BasicLine geometry) {}

            return null;
        }
    }
}
