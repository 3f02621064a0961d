/*
 * Collects coloured lines, coloured triangles and textured triangles in lists for a subclass to
 * turn into device resources, and adds a small drawing layer on top. Paths are flattened through
 * System.Drawing, then filled by ear clipping into triangles or stroked into line segments, and
 * circles become fans of triangles. Subclasses supply the transforms, Commit and the Render
 * methods, and the rendered fields hold the disposable objects they create. Reset empties the
 * lists and releases those objects, and Dispose calls Reset once, guarded by a flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;

using GarviZo;
using PririRen;
using SharpDX;
using SharpDX.Direct3D11;
using Buffer = SharpDX.Direct3D11.Buffer;
using ShaderResourceView = SharpDX.Direct3D11.ShaderResourceView;
using Color = System.Drawing.Color;

namespace ValtaVel
{
    public abstract class RenderedGeometry : IDisposable
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RenderedGeometry()
        {
        }

        /// <summary>
        /// Each entry pairs a colour with its primitive. A list is created by its first Add, so it
        /// stays null until then; Reset clears the lists but does not null them.
        /// </summary>
        protected List<Tuple<Color, BasicLine>> lines;
        protected List<Tuple<Color, BasicTriangle>> triangles;
        protected List<TexturedTriangle> texturedTriangles;

        /// <summary>
        /// Reset disposes these and sets them to null, so whatever a subclass stores here is
        /// released by this object.
        /// </summary>
        protected IDisposable renderedLines;
        protected IDisposable renderedTriangles;
        protected IDisposable renderedTexturedTriangles;

        private uint LinesIndex;
        private uint LinesCount = uint.MaxValue;
        private bool disposedValue;

        #region Properties
        public abstract BasicMatrix WorldTransform { get; set; }
        public abstract BasicMatrix TextureTransform { get; set; }
        #endregion

        #region Rendering
        public abstract bool Render();
        #endregion
        #region Manipulation
        public abstract bool Commit();

        #endregion
        #region Accessors
        /// <summary>
        /// Drawn through its own resources, this geometry has no range in a shared buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISubRender GetSubRender()
        {
            return null;
        }
        #endregion


        public abstract bool RenderTextured();
        public abstract bool RenderColored();

        public abstract bool RenderLines(uint index = 0, uint count = uint.MaxValue);
        public abstract bool RenderTriangles(uint index = 0, uint count = uint.MaxValue);

        #region Structors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return disposedValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose returns here, so disposal runs Reset at most once.
            if (disposedValue)
                return;
            if (disposing)
                Reset();
            disposedValue = true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected RenderedGeometry()
        {

        }
        #endregion



        #region Update
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Reset()
        {
            // A list is still null if nothing was ever added, hence the null-conditional calls;
            // Reset can be repeated and returns true each time.
            lines?.Clear();
            triangles?.Clear();
            texturedTriangles?.Clear();
            renderedLines?.Dispose();
            renderedLines = null;
            renderedTriangles?.Dispose();
            renderedTriangles = null;
            renderedTexturedTriangles?.Dispose();
            renderedTexturedTriangles = null;
            return true;
        }


        #region Primitive Updates
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLines(List<BasicLine> ll, Color c)
        {
            foreach (BasicLine l in ll)
                AddLine(l, c);
        }

        /// <summary>
        /// Duplicates are kept, so adding the same line twice stores it twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(BasicLine l, Color c)
        {
            (lines ??= new List<Tuple<Color, BasicLine>>()).Add(Tuple.Create(c, l));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTexturedTriangle(TexturedTriangle t)
        {
            (texturedTriangles ??= new List<TexturedTriangle>()).Add(t);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTriangles(List<BasicTriangle> tl, Color c)
        {
            foreach (BasicTriangle t in tl)
                AddTriangle(t, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTriangle(BasicTriangle t, Color c)
        {
            (triangles ??= new List<Tuple<Color, BasicTriangle>>()).Add(Tuple.Create(c, t));
        }
        #endregion
        #endregion


        #region Brushes and pen
        /// <summary>
        /// The brush the Fill* methods use, and the pen the Stroke* methods draw with. A stroke brush
        /// (a hatch) colours the pen with its foreground until SetStrokePen sets the pen again.
        /// </summary>
        private Color fillColor = Color.Black;
        private Color penColor = Color.Black;

        /// <summary>
        /// Keeps the RGB channels and forces alpha to 255: a colour of (128, 10, 20, 30) becomes
        /// (255, 10, 20, 30).
        /// </summary>
        private static Color Opaque(Color c) { return Color.FromArgb(255, c); }

        public void SetOpaqueFillBrush(Color c)
        {
            fillColor = Opaque(c);
        }

        public void SetStrokeBrush(System.Drawing.Drawing2D.HatchStyle style, Color foreColor, Color backColor)
        {
            // The pen takes the foreground colour as given, alpha included.
            penColor = foreColor;
        }

        public void SetOpaqueStrokeBrush(System.Drawing.Drawing2D.HatchStyle style, Color foreColor, Color backColor)
        {
            SetStrokeBrush(style, Opaque(foreColor), Opaque(backColor));
        }

        public void SetStrokePen(Color c, float width)
        {
            // Replaces whatever colour the last stroke brush set.
            penColor = c;
        }

        /// <summary>
        /// Fills every figure of the path (curves flattened) with the fill brush, as triangles cut
        /// from the polygon ear by ear.
        /// </summary>
        public void FillGraphicsPath(System.Drawing.Drawing2D.GraphicsPath path)
        {
            // The closed flags are discarded, because a fill treats every figure as closed.
            foreach (List<BasicPoint> figure in Figures(path, out _))
            {
                List<BasicPoint> poly = new List<BasicPoint>(figure);
                // A closing point that repeats the first point, within 1e-9, would give a
                // zero-length edge and a flat ear, so it is dropped.
                if (poly.Count > 1 && poly[0].SameAs(poly[poly.Count - 1], 1e-9)) poly.RemoveAt(poly.Count - 1);
                // This is the shoelace sum, twice the signed area. For (0,0), (1,0), (1,1) the
                // terms are 0, 1 and 0, so the sum is 1 and the order is kept. A negative sum
                // means the opposite winding; reversing it makes a convex corner always test as
                // Cross > 0.
                double area = 0;
                for (int i = 0; i < poly.Count; i++)
                    area += poly[i].x * poly[(i + 1) % poly.Count].y - poly[(i + 1) % poly.Count].x * poly[i].y;
                if (area < 0) poly.Reverse();
                while (poly.Count > 3)
                {
                    int ear = -1;
                    // A vertex is an ear when its corner turns with the outline (Cross > 0) and no
                    // other vertex lies inside or on the triangle it would cut off. The first such
                    // vertex found is taken.
                    for (int i = 0; i < poly.Count && ear < 0; i++)
                    {
                        BasicPoint a = poly[(i + poly.Count - 1) % poly.Count], b = poly[i], c = poly[(i + 1) % poly.Count];
                        if (Cross(a, b, c) <= 0) continue;
                        bool inside = false;
                        foreach (BasicPoint q in poly)
                            if (q != a && q != b && q != c && Cross(a, b, q) >= 0 && Cross(b, c, q) >= 0 && Cross(c, a, q) >= 0) { inside = true; break; }
                        if (!inside) ear = i;
                    }
                    if (ear < 0) ear = 0; // degenerate outline: cut anyway so the loop ends
                    // Each cut removes one vertex, so an outline of n points yields n - 2
                    // triangles; a square, for example, gives two.
                    AddTriangle(new BasicTriangle(poly[(ear + poly.Count - 1) % poly.Count], poly[ear], poly[(ear + 1) % poly.Count]), fillColor);
                    poly.RemoveAt(ear);
                }
                // A figure left with one or two points produces no triangle.
                if (poly.Count == 3) AddTriangle(new BasicTriangle(poly[0], poly[1], poly[2]), fillColor);
            }
        }

        /// <summary>
        /// Draws the outline of every figure of the path with the pen; closed figures are closed.
        /// </summary>
        public void StrokeGraphicsPath(System.Drawing.Drawing2D.GraphicsPath path)
        {
            List<bool> closed;
            // closed[f] belongs to figures[f], because Figures appends to both lists together.
            List<List<BasicPoint>> figures = Figures(path, out closed);
            for (int f = 0; f < figures.Count; f++)
            {
                List<BasicPoint> pts = figures[f];
                // Consecutive points become segments, so a one-point figure draws nothing.
                for (int i = 1; i < pts.Count; i++) AddLine(new BasicLine(pts[i - 1], pts[i]), penColor);
                // With only two points, the closing segment is skipped because it would retrace
                // the single existing segment.
                if (closed[f] && pts.Count > 2) AddLine(new BasicLine(pts[pts.Count - 1], pts[0]), penColor);
            }
        }

        /// <summary>
        /// A filled disc of the given radius around the point, in the fill brush.
        /// </summary>
        public void FillCircle(BasicPoint center, double radius)
        {
            // The disc is a fixed fan of 24 wedges of 15 degrees each, lying in the plane z =
            // center.z. A radius of 0 still adds 24 degenerate triangles.
            const int segments = 24;
            for (int i = 0; i < segments; i++)
            {
                double a0 = 2 * Math.PI * i / segments, a1 = 2 * Math.PI * (i + 1) / segments;
                AddTriangle(new BasicTriangle(center,
                    new BasicPoint(center.x + radius * Math.Cos(a0), center.y + radius * Math.Sin(a0), center.z),
                    new BasicPoint(center.x + radius * Math.Cos(a1), center.y + radius * Math.Sin(a1), center.z)), fillColor);
            }
        }

        /// <summary>
        /// Returns the z part of the cross product of (b - a) and (c - a), ignoring z. It is zero
        /// when the three points are collinear and positive for a counter-clockwise turn: a(0,0),
        /// b(1,0), c(0,1) gives 1*1 - 0*0 = 1.
        /// </summary>
        private static double Cross(BasicPoint a, BasicPoint b, BasicPoint c)
        {
            return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
        }

        /// <summary>
        /// The flattened figures of a path, each with whether it was closed.
        /// </summary>
        private static List<List<BasicPoint>> Figures(System.Drawing.Drawing2D.GraphicsPath path, out List<bool> closed)
        {
            List<List<BasicPoint>> figures = new List<List<BasicPoint>>();
            closed = new List<bool>();
            // The clone is flattened so the caller's path keeps its curves; the using block
            // disposes the clone.
            using (System.Drawing.Drawing2D.GraphicsPath flat = (System.Drawing.Drawing2D.GraphicsPath)path.Clone())
            {
                flat.Flatten();
                // An empty path returns no figures and leaves closed empty.
                if (flat.PointCount == 0) return figures;
                PointF[] pts = flat.PathPoints;
                byte[] types = flat.PathTypes;
                for (int i = 0; i < pts.Length; i++)
                {
                    // The low three bits of a PathTypes byte hold the point type, where 0 is
                    // PathPointType.Start. Each start opens a new figure, which counts as open
                    // until a close flag is seen.
                    if ((types[i] & 0x7) == 0) { figures.Add(new List<BasicPoint>()); closed.Add(false); }
                    figures[figures.Count - 1].Add(new BasicPoint(pts[i].X, pts[i].Y));
                    // Bit 0x80, PathPointType.CloseSubpath, on a figure's last point marks that
                    // figure as closed.
                    if ((types[i] & 0x80) != 0) closed[closed.Count - 1] = true;
                }
            }
            return figures;
        }
        #endregion
    }
}
