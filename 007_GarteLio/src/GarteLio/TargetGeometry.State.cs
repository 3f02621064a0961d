namespace GarteLio
{
    using System.Collections.Generic;
    using System.Drawing;
    using FenreLor;
    using PririRen;

    /// <summary>
    /// The state behind a target shape: its elements (the contour's own geometry list, seen as one
    /// path), its colours and line weight, and whether it is valid and enabled.
    /// </summary>
    public partial class TargetGeometry
    {
        /// <summary>
        /// Radius of a drawn control point.
        /// </summary>
        private const double zCTRLPTSIZE = 3;

        private static readonly Slab3DXLicenseHandler licenseHandler = new Slab3DXLicenseHandler();

        private Color privateFillColor;
        private Color privateLineColor = Color.Black;
        private float privateLineWeight = 1;
        private bool? privateIsValid;

        /// <summary>
        /// Set from the constructor's skipCCWCheck: the outline's direction is not to be checked.
        /// </summary>
        private bool validate;

        private ObveRex.CompositeGeometry elements;

        /// <summary>
        /// The contour's geometry list as one path; built again when the contour replaced its list.
        /// </summary>
        private ObveRex.CompositeGeometry Elements
        {
            get
            {
                if (elements == null || elementsList != geometries)
                {
                    elements = ObveRex.CompositeGeometry.Over(geometries);
                    elementsList = geometries;
                }
                return elements;
            }
        }

        private List<IBasicGeometry> elementsList;

        public bool IsValid { get => privateIsValid == true; set => privateIsValid = value; }

        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Where the mark is on the slab, in millimetres, and what kind of target it is ("Tile", ...).
        /// </summary>
        public GarviZo.BasicPoint M3StelPoint { get; set; }

        public string Target { get; set; }

        /// <summary>
        /// A location mark at the point: a square of twice the control point size in the plane, on
        /// the contour it was placed on (null when placed on a plane alone).
        /// </summary>
        public TargetGeometry(GarviZo.BasicPoint origin, BasicPlane plane, NestContour contour = null)
        {
            GarviZo.BasicVector u = (plane.Normal * GarviZo.BasicVector.UnitZ).Length > 1e-9 ? (plane.Normal * GarviZo.BasicVector.UnitZ).Normalized() : GarviZo.BasicVector.UnitX;
            GarviZo.BasicVector v = plane.Normal * u;
            GarviZo.BasicPoint[] c = { origin + (u + v) * zCTRLPTSIZE, origin + (v - u) * zCTRLPTSIZE, origin - (u + v) * zCTRLPTSIZE, origin + (u - v) * zCTRLPTSIZE };
            for (int i = 0; i < 4; i++) geometries.Add(new BasicLine(c[i], c[(i + 1) % 4]));
            M3StelPoint = origin;
            this.contour = contour;
        }

        public NestContour contour;

        /// <summary>
        /// The area the mark covers, and whether it is shown.
        /// </summary>
        public BoundingBox Area { get { return WorkingBounds; } }

        public bool Visible { get; set; } = true;

        private string privateZString => GetType().Name + " (" + geometries.Count + " elements)";
    }
}
