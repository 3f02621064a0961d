using System.Collections.Generic;

namespace ValtaVel
{
    /// <summary>
    /// Kinds of coincidence a snap can show (a point where two geometries meet).
    /// </summary>
    public enum CoincidenceType
    {
        ccatIntercept
    }

    /// <summary>
    /// How the text of a marker is written.
    /// </summary>
    public class TextFormat
    {
    }

    public partial class D3DView
    {
        /// <summary>
        /// This view, the one that shows the scene in perspective, and its active camera.
        /// </summary>
        public D3DView perspectiveView { get { return this; } }

        public Camera camera { get { return activeCamera; } }

        /// <summary>
        /// The text format of the markers of each kind of coincidence.
        /// </summary>
        public Dictionary<CoincidenceType, TextFormat> textFormats = new Dictionary<CoincidenceType, TextFormat> { { CoincidenceType.ccatIntercept, new TextFormat() } };
    }
}
