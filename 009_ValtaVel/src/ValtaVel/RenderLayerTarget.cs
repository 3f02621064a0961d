/*
 * Renders geometry into an off-screen bitmap with GDI+. Callers bracket drawing with StartRender
 * and StopRender. StartRender opens a Graphics on the buffered bitmap, clipped to the trim
 * rectangle. Each Render overload maps points through the world matrix, Origin and Scaling, and
 * answers false when no Graphics is open. StopRender disposes the Graphics and sets the dirty
 * flag. The pen and brush are rebuilt only after a colour or thickness change. Fill, BlendFrom and
 * BinaryThreshold use their own Graphics or pixel access, so they do not need the bracket. The
 * texture and 3D members accept calls but keep nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using PririRen;
using GarviZo;
using ObveRex;
using CalvoTia;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
namespace ValtaVel
{
    /// <summary>
    /// Off-screen render target that draws geometry into a bitmap with GDI+: world millimetres are
    /// mapped to pixels through Scaling (millimetres per pixel) and Origin (the pixel of the world
    /// origin), after the current world matrix.
    /// </summary>
    public class RenderLayerTarget : IDisposable, IGeometryRenderer
    {
        // We need to initialize the flag to false because of an erroneous
        // compiler warning.  the perf will be minimal since we only do this
        // once.
        bool Dispose_flag = false;
        /// <summary>
        /// Holds the same object as bufferedTarget after the sized constructors and after the
        /// BufferedTarget setter. Dispose compares the two fields so that a shared bitmap is
        /// disposed only once.
        /// </summary>
        private Imaging.EditableBitmap coreTarget;
        private Rectangle update;
        private bool needRenderListRebuild;
        private List<RenderedGeometry> geomBuild;
        private float drawThickness;
        private Rectangle trimRect;
        /// <summary>
        /// SetColor and DrawThickness raise this flag. UpdateCurrentPainter clears it when it makes
        /// a new pen and brush.
        /// </summary>
        bool needPainterRebuild;
        private Imaging.EditableBitmap bufferedTarget;
        /// <summary>
        /// Non-null only between StartRender and StopRender. The Render overloads test it to decide
        /// whether they can draw.
        /// </summary>
        public Graphics immediateTarget;
        int _width, _height;
        PixelFormat bufferedPixelFormat;
        private bool dirty;
        private ElrodorLibrary.WinForms.Painter.PaintingProperties properties;
        private Color brushColor;
        private Pen drawPen;
        private Brush drawBrush;
        GarviZo.BasicMatrix currentWorldMatrix; //from root node to current node
        /// <summary>
        /// PushWorldMatrix saves the matrix here and PopWorldMatrix restores it, so every pop needs
        /// an earlier push.
        /// </summary>
        Stack<BasicMatrix> matrixStack;
        private BasicTesselation tesselation;
        #region IRenderTarget Herpderps
        private Point _origin;
        /// <summary>
        /// Starts from 0.0025 passed to MillimetersPerPixel and stays that way until Scaling is
        /// set.
        /// </summary>
        private MillimetersPerPixel _scaling = new MillimetersPerPixel(0.0025);
        #endregion
        private IVisibilityManager visibilityManager;

        #region IGeometryRenderer Members
        /// <summary>
        /// A bitmap layer is never part of a 3D export, so the setter has nothing to keep.
        /// </summary>
        public bool In3DExport
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// A bitmap layer has no lighting, so the setter has nothing to keep.
        /// </summary>
        public bool LightingEnabled
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public List<RenderedGeometry> AutoDraw
        {
            get
            {
                return geomBuild;
            }
            set
            {
                geomBuild = value;
            }
        }

        public float DrawThickness
        {
            get
            {
                return drawThickness;
            }
            set
            {
                drawThickness = value;
                // Only flags the change; the new pen is built by the next draw call.
                needPainterRebuild = true;
            }
        }

        /// <summary>
        /// Rectangle area to update - if this has sensible values the RenderLayerTarget class
        /// will respect the properties and avoid some dispose operations
        /// </summary>

        public Rectangle UpdateArea
        {
            get
            {
                return update;
            }
            set
            {
                update = value;
            }
        }

        public PixelFormat BufferedFormat
        {
            get
            {
                return bufferedPixelFormat;
            }
        }

        public int BufferedWidth
        {
            get
            {
                return _width;
            }
        }

        public int BufferedHeight
        {
            get
            {
                return _height;
            }
        }

        public bool IsBuffered
        {
            get
            {
                return bufferedTarget != null;
            }
        }

        public Imaging.EditableBitmap BufferedTarget
        {
            get
            {
                return bufferedTarget;
            }
            set
            {
                // Sets both fields to one object. The width, height, pixel format and trimRect
                // keep the values they had before.
                bufferedTarget = value;
                coreTarget = value;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Creates no bitmap and leaves the size at 0. The drawing members read bufferedTarget, so
        /// BufferedTarget must be set before they are used.
        /// </summary>
        public RenderLayerTarget()
        {
            currentWorldMatrix = new BasicMatrix();
            matrixStack = new Stack<BasicMatrix>();
            geomBuild = new List<RenderedGeometry>();
            brushColor = Color.Black;
            drawThickness = 1;
            // Makes the first UpdateCurrentPainter build a pen and brush even though none has been
            // requested.
            needPainterRebuild = true;
        }
        public RenderLayerTarget(int width, int height)
            : this(width, height, PixelFormat.Format32bppArgb)
        {
        }
        public RenderLayerTarget(int width, int height, PixelFormat format)
            : this()
        {
            _width = width;
            _height = height;
            bufferedPixelFormat = format;
            bufferedTarget = new Imaging.EditableBitmap(width, height, format);
            coreTarget = bufferedTarget;
            // The trim and update areas start as the whole bitmap, so nothing is clipped until
            // SetTrimRect narrows it.
            trimRect = new Rectangle(0, 0, width, height);
            update = trimRect;
        }
        #endregion

        #region IGeometryRenderer Members

        /// <summary>
        /// reset all values
        /// </summary>
        public void PrepareForFullUpdate()
        {
            update = new Rectangle(0, 0, _width, _height);
            dirty = true;
        }

        /// <summary>
        /// fill a bitmap with a solid color
        /// </summary>
        /// <param name="color">color to fill</param>
        public void Fill(Color color)
        {
            // Uses a Graphics of its own with no clip, so trimRect does not apply and the whole
            // bitmap is cleared.
            using (Graphics g = Graphics.FromImage(bufferedTarget.Bitmap))
                g.Clear(color);
            dirty = true;
        }
        public void TempDisableLighting(bool a)
        {
            // There is no lighting to turn off in a bitmap layer.
        }

        public void SetTrimRect(Rectangle trimTo)
        {
            // Keeps the trim inside the bitmap. Example: on a 100 x 100 bitmap, (80, 80, 50, 50)
            // becomes (80, 80, 20, 20). A rectangle with no overlap gives Rectangle.Empty, which
            // clips away all drawing.
            trimRect = Rectangle.Intersect(new Rectangle(0, 0, _width, _height), trimTo);
            // If a render is open, its clip follows the new trim at once; otherwise StartRender
            // applies it later.
            immediateTarget?.SetClip(trimRect);
        }

        /// <summary>
        /// blend the alpha values from an EditableBitmap into this rendr layer's buffer
        /// </summary>
        public void BlendFrom(Imaging.EditableBitmap fromBmp)
        {
            // Drawn over what is there, through the source's alpha.
            using (Graphics g = Graphics.FromImage(bufferedTarget.Bitmap))
            {
                g.SetClip(trimRect);
                // Drawn at the top-left corner at the source's own size, with no scaling to this
                // buffer.
                g.DrawImage(fromBmp.Bitmap, 0, 0, fromBmp.Width, fromBmp.Height);
            }
            dirty = true;
        }

        /// <summary>
        /// set the alpha of every pixel in a rendered buffer to 0 if greater than a specified level
        /// </summary>
        public void BinaryThreshold(int level)
        {
            // Pixels at least as bright as level turn white, the others black; transparency stays.
            for (int y = 0; y < _height; y++)
            {
                for (int x = 0; x < _width; x++)
                {
                    // Read and written through the drawing surface, as everything drawn here is.
                    Color c = bufferedTarget.Bitmap.GetPixel(x, y);
                    // Averages the three channels with integer division. Example: R 200, G 100 and
                    // B 30 give 110, which turns black at level 128 and white at level 100.
                    int value = (c.R + c.G + c.B) / 3 >= level ? 255 : 0;
                    bufferedTarget.Bitmap.SetPixel(x, y, Color.FromArgb(c.A, value, value, value));
                }
            }
            dirty = true;
        }

        /// <summary>
        /// Create a full-size EditableBitmap from this rendlayer image
        /// </summary>
        public Imaging.EditableBitmap CreateFullUpdateEditableBitmap()
        {
            return new Imaging.EditableBitmap(bufferedTarget);
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            // A second Dispose call returns here, so nothing is disposed twice.
            if (Dispose_flag)
                return;
            // Closes any open render first, so its Graphics is released before the bitmap it draws
            // on.
            StopRender();
            drawPen?.Dispose();
            drawBrush?.Dispose();
            // Disposed separately only when it is a different object from coreTarget.
            if (bufferedTarget != null && bufferedTarget != coreTarget)
                bufferedTarget.Dispose();
            coreTarget?.Dispose();
            Dispose_flag = true;
        }

        #endregion

        private void UpdateCurrentPainter(bool alwaysMakeNew)
        {
            // Keeps the current pen and brush unless a change was flagged, a rebuild is forced, or
            // no pen exists yet.
            if (!needPainterRebuild && !alwaysMakeNew && drawPen != null)
                return;
            // The old pen and brush are disposed before being replaced, because each holds a GDI+
            // handle.
            drawPen?.Dispose();
            drawBrush?.Dispose();
            drawPen = new Pen(brushColor, drawThickness);
            drawBrush = new SolidBrush(brushColor);
            needPainterRebuild = false;
        }

        public override string ToString()
        {
            return "RenderLayerTarget " + _width + " x " + _height + " " + bufferedPixelFormat;
        }

        public void StartRender()
        {
            // Disposes any Graphics left open by an unmatched StartRender before opening a new
            // one.
            StopRender();
            immediateTarget = Graphics.FromImage(bufferedTarget.Bitmap);
            // Anti-aliasing smooths the lines, but it also blends edge pixels with what is beneath
            // them.
            immediateTarget.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            immediateTarget.SetClip(trimRect);
            // Builds the pen and brush now if they are missing or flagged, so the first Render
            // call finds them ready.
            UpdateCurrentPainter(false);
        }

        public void StopRender()
        {
            // Calling this with no open render does nothing and leaves the dirty flag unchanged.
            if (immediateTarget == null)
                return;
            immediateTarget.Dispose();
            immediateTarget = null;
            dirty = true;
        }

        public void ForceInvalidate()
        {
            dirty = true;
            update = new Rectangle(0, 0, _width, _height);
        }

        /// <summary>
        /// A bitmap layer draws at once and keeps no built geometry, so the build pair yields none.
        /// </summary>
        public void BeginBuildRenderedGeometry()
        {
            needRenderListRebuild = true;
        }


        public RenderedGeometry EndBuildRenderedGeometry()
        {
            return null;
        }



        public ISubRender GetSubRender()
        {
            return null;
        }


        #region IGeometryRenderer Members


        public void SetColor(Color c)
        {
            brushColor = c;
            needPainterRebuild = true;
        }

        #endregion
        #region IGeometryRenderer Members


        public BasicMatrix WorldMatrix
        {
            get
            {
                return currentWorldMatrix;
            }
            set
            {
                currentWorldMatrix = value;
            }
        }

        public void PushWorldMatrix()
        {
            // Pushes a matrix built from the current one, which PopWorldMatrix later makes current
            // again.
            matrixStack.Push(new BasicMatrix(currentWorldMatrix));
        }

        public void PopWorldMatrix()
        {
            // Stack.Pop throws InvalidOperationException when no matching push was made.
            currentWorldMatrix = matrixStack.Pop();
        }

        public void MultWorldMatrix(ref BasicMatrix m)
        {
            // The product replaces the current matrix. Matrix products depend on order, so current
            // * m is kept as written.
            currentWorldMatrix = currentWorldMatrix * m;
        }

        /// <summary>
        /// The world point as a pixel of the bitmap.
        /// </summary>
        private PointF ToPixel(BasicPoint p)
        {
            BasicPoint w = currentWorldMatrix.Transform(p);
            // Divides by millimetres per pixel and then adds the origin. Example: with an origin X
            // of 100 and 0.0025 mm per pixel, a world x of 1 mm becomes 100 + 400 = 500.
            return new PointF((float)(_origin.X + w.x / _scaling.MillimetersPerPixelX), (float)(_origin.Y + w.y / _scaling.MillimetersPerPixelY));
        }

        /// <summary>
        /// Every Render overload answers whether it drew: false outside StartRender and StopRender.
        /// </summary>
        public bool Render(BasicLine l)
        {
            if (immediateTarget == null)
                return false;
            UpdateCurrentPainter(false);
            immediateTarget.DrawLine(drawPen, ToPixel(l.Start), ToPixel(l.End));
            return true;
        }
        public bool Render(BasicArc a)
        {
            // An arc goes through the general path, so it is drawn as a sampled polyline.
            return Render((PririRen.IBasicGeometry)a);
        }

        public bool Render(PririRen.IBasicGeometry e)
        {
            // A line is picked out first so that it is drawn as one exact segment rather than
            // sampled.
            if (e is BasicLine line)
                return Render(line);
            if (immediateTarget == null)
                return false;
            // Anything else is drawn as a polyline through 32 steps of its parameter.
            PointF[] points = new PointF[33];
            // The values i / 32.0 run from 0 to 1 inclusive, so 33 points give 32 segments and
            // include both ends.
            for (int i = 0; i <= 32; i++)
                points[i] = ToPixel(e.ParametricPoint(new GarviZo.Unit.TParameter(i / 32.0)));
            UpdateCurrentPainter(false);
            immediateTarget.DrawLines(drawPen, points);
            return true;
        }
        public void SetSubtexture(int textureIndex)
        {
        }

        public void LoadTexture(TextureHandle handle)
        {
        }

        public TextureHandle BuildTexture(Imaging.EditableBitmap texture, float texelSize)
        {
            // A bitmap layer keeps no textures, so there is no handle to give.
            return null;
        }

        /// <summary>
        /// Textured triangles are drawn in the current colour: a bitmap layer keeps no textures.
        /// </summary>
        public bool Render(TexturedTriangle t)
        {
            // Texture coordinates are dropped and only the three positions are kept.
            return Render(new BasicTriangle(t.p0.p, t.p1.p, t.p2.p));
        }
        public bool Render(List<TexturedTriangle> t)
        {
            // The &= operator does not short-circuit, so every triangle is tried even after one
            // fails. An empty list gives true.
            bool drawn = true;
            foreach (TexturedTriangle triangle in t)
                drawn &= Render(triangle);
            return drawn;
        }
        public bool Render(int textureIndex, TexturedTriangle t)
        {
            // The texture index is ignored, as no textures are kept.
            return Render(t);
        }

        #endregion
        #region IGeometryRenderer Members


        public bool Render(BasicTriangle t, Color? p0 = null , Color? p1 = null , Color? p2 = null)
        {
            if (immediateTarget == null)
                return false;
            // When p0 is null the temporary brush is null; the using statement then disposes
            // nothing, and the shared drawBrush fills the triangle and is kept.
            UpdateCurrentPainter(false);
            // A triangle with its own colours is filled in the first of them.
            using (Brush brush = p0.HasValue ? new SolidBrush(p0.Value) : null)
                immediateTarget.FillPolygon(brush ?? drawBrush, new[] { ToPixel(t.p0), ToPixel(t.p1), ToPixel(t.p2) });
            return true;
        }


        #endregion

        #region IGeometryRenderer Members

        public bool Render(List<ColoredTriangle> triangles)
        {
            bool drawn = true;
            // All three vertex colours are passed on, but only p0 decides the fill.
            foreach (ColoredTriangle t in triangles)
                drawn &= Render(new BasicTriangle(t.p0.p, t.p1.p, t.p2.p), t.p0.c, t.p1.c, t.p2.c);
            return drawn;
        }

        public bool Render(List<BasicTriangle> triangles)
        {
            bool drawn = true;
            foreach (BasicTriangle t in triangles)
                drawn &= Render(t);
            return drawn;
        }

        public bool Render(List<BasicPoint> polygon)
        {
            // Fewer than two points cannot form an outline, so nothing is drawn and false is
            // returned.
            if (immediateTarget == null || polygon.Count < 2)
                return false;
            UpdateCurrentPainter(false);
            // DrawPolygon closes the outline back to the first point.
            immediateTarget.DrawPolygon(drawPen, polygon.ConvertAll(ToPixel).ToArray());
            return true;
        }
        public bool Render(List<BasicLine> lineList)
        {
            bool drawn = true;
            foreach (BasicLine l in lineList)
                drawn &= Render(l);
            return drawn;
        }
        #endregion
        #region IGeometryRenderer Members


        public bool Render(BasicPoint p, float size, Styles.PointStyle style)
        {
            if (immediateTarget == null)
                return false;
            UpdateCurrentPainter(false);
            PointF c = ToPixel(p);
            // The size is in pixels, not world units, so markers keep one size at any zoom.
            float h = size / 2;
            // A style not listed here draws nothing, yet the call still returns true.
            switch (style)
            {
                case Styles.PointStyle.Circle:
                    immediateTarget.DrawEllipse(drawPen, c.X - h, c.Y - h, size, size);
                    break;
                case Styles.PointStyle.X:
                    immediateTarget.DrawLine(drawPen, c.X - h, c.Y - h, c.X + h, c.Y + h);
                    immediateTarget.DrawLine(drawPen, c.X - h, c.Y + h, c.X + h, c.Y - h);
                    break;
                case Styles.PointStyle.Cross:
                    immediateTarget.DrawLine(drawPen, c.X - h, c.Y, c.X + h, c.Y);
                    immediateTarget.DrawLine(drawPen, c.X, c.Y - h, c.X, c.Y + h);
                    break;
                case Styles.PointStyle.Square:
                    immediateTarget.DrawRectangle(drawPen, c.X - h, c.Y - h, size, size);
                    break;
                case Styles.PointStyle.Diamond:
                    immediateTarget.DrawPolygon(drawPen, new[] { new PointF(c.X, c.Y - h), new PointF(c.X + h, c.Y), new PointF(c.X, c.Y + h), new PointF(c.X - h, c.Y) });
                    break;
            }
            return true;
        }

        public void Render(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            // Outside StartRender and StopRender this silently does nothing, as it returns no
            // result.
            if (immediateTarget == null)
                return;
            using (Brush brush = new SolidBrush(color))
                immediateTarget.DrawString(s, font, brush, MakeTextRect(location, s, font, anchor));
        }


        private RectangleF MakeTextRect(BasicPoint a, string b, Font c, TextAnchor d)
        {
            // The text's box placed so that the anchor point is at its named corner or side.
            SizeF size;
            // Measuring on a throwaway 1 x 1 bitmap lets GetRenderedStringRect work even when no
            // render is open.
            using (Bitmap measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
                size = g.MeasureString(b, c);
            PointF p = ToPixel(a);
            // Example: a text 40 x 12 pixels in size, anchored LowerRight at pixel (100, 50), gets
            // its box at (60, 38). Anchors not named in these tests, such as the centre ones,
            // centre the text on that axis.
            float x = d == TextAnchor.LowerLeft || d == TextAnchor.UpperLeft || d == TextAnchor.CenterLeft ? p.X
                : d == TextAnchor.LowerRight || d == TextAnchor.UpperRight || d == TextAnchor.CenterRight ? p.X - size.Width
                : p.X - size.Width / 2;
            float y = d == TextAnchor.UpperLeft || d == TextAnchor.UpperCenter || d == TextAnchor.UpperRight ? p.Y
                : d == TextAnchor.LowerLeft || d == TextAnchor.LowerCenter || d == TextAnchor.LowerRight ? p.Y - size.Height
                : p.Y - size.Height / 2;
            return new RectangleF(x, y, size.Width, size.Height);
        }

        #endregion

        #region IGeometryRenderer Members


        public bool Render(BasicPoint location, BasicVector v)
        {
            // Drawn as a line from the location to the location plus the vector.
            return Render(new BasicLine(location, location + v));
        }

        #endregion
        #region IRenderTarget Members

        public void Render(BoundingBox boundingBox)
        {
            // Draws the box outline through its four corners, from min to max, using their x and y
            // values.
            Render(new List<BasicPoint> { boundingBox.min, new BasicPoint(boundingBox.max.x, boundingBox.min.y), boundingBox.max, new BasicPoint(boundingBox.min.x, boundingBox.max.y) });
        }

        public Point Origin
        {
            get
            {
                return _origin;
            }
            set
            {
                _origin = value;
            }
        }

        public MillimetersPerPixel Scaling
        {
            get
            {
                return _scaling;
            }
            set
            {
                _scaling = value;
            }
        }

        public float CalculatePixelSize()
        {
            // Only the X spacing is returned, even when the two axes are scaled differently.
            return (float)_scaling.MillimetersPerPixelX;
        }

        public BasicVector GetScreenZAxis()
        {
            // The bitmap is seen straight down the z axis.
            return new BasicVector(0, 0, 1);
        }

        public Rectangle GetRenderedStringRect(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            return Rectangle.Round(MakeTextRect(location, s, font, anchor));
        }

        public BasicPoint GetWorldCoordinate(BasicPoint screenCoordinate)
        {
            // This reverses ToPixel: it subtracts the origin, then multiplies by millimetres per
            // pixel. Example: with an origin X of 100 and 0.0025 mm per pixel, pixel 500 gives
            // (500 - 100) * 0.0025 = 1 mm.
            BasicPoint world = new BasicPoint((screenCoordinate.x - _origin.X) * _scaling.MillimetersPerPixelX, (screenCoordinate.y - _origin.Y) * _scaling.MillimetersPerPixelY);
            // The inverse of the current world matrix maps the point back into the current node's
            // coordinates.
            return currentWorldMatrix.Inverse().Transform(world);
        }

        #endregion
        #region IGeometryRenderer Members

        public IVisibilityManager VisibilityManager
        {
            get
            {
                return visibilityManager;
            }
            set
            {
                visibilityManager = value;
            }
        }

        #endregion

        /// <summary>
        /// Draws the triangle in the current colour and drops the result of Render.
        /// </summary>
        private void DrawHandler(BasicTriangle t)
        {
            Render(t);
        }
        private void DrawHandler(BasicLine l)
        {
            Render(l);
        }
    }

}
