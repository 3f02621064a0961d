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
    /// Off-screen render target that draws geometry into a bitmap; as shown, members hold no logic
    /// and return fixed values such as true, null, zero or default.
    /// </summary>
    public class RenderLayerTarget : IDisposable, IGeometryRenderer
    {
        // We need to initialize the flag to false because of an erroneous
        // compiler warning.  the perf will be minimal since we only do this
        // once.
        bool Dispose_flag = false;
        private Imaging.EditableBitmap coreTarget;
        private Rectangle update;
        private bool needRenderListRebuild;
        private List<RenderedGeometry> geomBuild;
        private float drawThickness;
        private Rectangle trimRect;
        bool needPainterRebuild;
        private Imaging.EditableBitmap bufferedTarget;
        public Graphics immediateTarget;
        int _width, _height;
        PixelFormat bufferedPixelFormat;
        private bool dirty;
        private ElrodorLibrary.WinForms.Painter.PaintingProperties properties;
        private Color brushColor;
        private Pen drawPen;
        private Brush drawBrush;
        /// <summary>
        /// Holds the transform from the root node to the current node, so nested nodes draw in
        /// world space.
        /// </summary>
        GarviZo.BasicMatrix currentWorldMatrix; //from root node to current node
        /// <summary>
        /// Saves world matrices so a push and its matching pop bring back the earlier transform.
        /// </summary>
        Stack<BasicMatrix> matrixStack;
        private BasicTesselation tesselation;
        #region IRenderTarget Herpderps
        private Point _origin;
        /// <summary>
        /// Default scale is 0.0025 millimetres per pixel, so one millimetre spans 400 pixels.
        /// </summary>
        private MillimetersPerPixel _scaling = new MillimetersPerPixel(0.0025);
        #endregion
        private IVisibilityManager visibilityManager;

        #region IGeometryRenderer Members
        /// <summary>
        /// The getter always returns true; the setter discards what it is given.
        /// </summary>
        public bool In3DExport
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// The getter always returns true, whatever was set.
        /// </summary>
        public bool LightingEnabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public List<RenderedGeometry> AutoDraw
        {
            get
            {
                // Callers get null here, so they must check before walking the list.
                return null;
            }
            set
            {
            }
        }

        public float DrawThickness
        {
            get
            {
                // Always reports zero thickness, even after a value is assigned.
                return 0;

            }
            set
            {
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
                // Returns an empty rectangle at the origin whatever was assigned.
                return default(Rectangle);
            }
            set
            {
            }
        }

        public PixelFormat BufferedFormat
        {
            get
            {
                // Returns the default pixel format, not the format the layer was built with.
                return default(PixelFormat);
            }
        }

        public int BufferedWidth
        {
            get
            {
                // Reports zero width even when the constructor is given a size.
                return 0;
            }
        }

        public int BufferedHeight
        {
            get
            {
                return 0;
            }
        }

        public bool IsBuffered
        {
            get
            {
                // Always reports buffered, though BufferedTarget returns null.
                return true;
            }
        }

        public Imaging.EditableBitmap BufferedTarget
        {
            get
            {
                // Returns null, so callers must not dereference it without a check.
                return null;
            }
            set
            {
            }
        }

        #endregion

        #region Constructors
        public RenderLayerTarget()
        {
        }
        public RenderLayerTarget(int width, int height)
        {
        }
        public RenderLayerTarget(int width, int height, PixelFormat format)
        {
        }
        #endregion

        #region IGeometryRenderer Members

        /// <summary>
        /// reset all values
        /// </summary>
        public void PrepareForFullUpdate()
        {
        }

        /// <summary>
        /// fill a bitmap with a solid color
        /// </summary>
        /// <param name="color">color to fill</param>
        public void Fill(Color color)
        {
        }
        public void TempDisableLighting(bool a)
        {
        }

        public void SetTrimRect(Rectangle trimTo)
        {

        }

        /// <summary>
        /// blend the alpha values from an EditableBitmap into this rendr layer's buffer
        /// </summary>
        public void BlendFrom(Imaging.EditableBitmap fromBmp)
        {
        }

        /// <summary>
        /// set the alpha of every pixel in a rendered buffer to 0 if greater than a specified level
        /// </summary>
        public void BinaryThreshold(int level)
        {
        }

        /// <summary>
        /// Create a full-size EditableBitmap from this rendlayer image
        /// </summary>
        public Imaging.EditableBitmap CreateFullUpdateEditableBitmap()
        {
            // Returns null instead of a bitmap; callers must handle that.
            return null;
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// The flag asks for a new painter even when the current one could be reused.
        /// </summary>
        private void UpdateCurrentPainter(bool alwaysMakeNew)
        {
        }

        public override string ToString()
        {
            // Returns null, so string formatting of this object yields no text.
            return null;
        }

        public void StartRender()
        {
        }

        public void StopRender()
        {
        }

        public void ForceInvalidate()
        {

        }

        public void BeginBuildRenderedGeometry()
        {
        }


        public RenderedGeometry EndBuildRenderedGeometry()
        {
            // Returns null, so the build pair yields no geometry to keep.
            return null;
        }



        public ISubRender GetSubRender()
        {
            // No sub-render is available; callers receive null.
            return null;
        }


        #region IGeometryRenderer Members


        public void SetColor(Color c)
        {
        }

        #endregion
        #region IGeometryRenderer Members


        public BasicMatrix WorldMatrix
        {
            get
            {
                // Returns null, so callers cannot read the current transform back.
                return null;
            }
            set
            {
            }
        }

        public void PushWorldMatrix()
        {
        }

        public void PopWorldMatrix()
        {
        }

        /// <summary>
        /// The matrix is passed by reference, so the caller's value could be changed by the callee.
        /// </summary>
        public void MultWorldMatrix(ref BasicMatrix m)
        {
        }

        public bool Render(BasicLine l)
        {
            // Every Render overload reports true whether or not anything was drawn.
            return true;
        }
        public bool Render(BasicArc a)
        {
            return true;
        }

        public bool Render(PririRen.IBasicGeometry e)
        {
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
            // Returns no handle, so LoadTexture would receive null if fed this result.
            return null;
        }

        public bool Render(TexturedTriangle t)
        {
            return true;
        }
        public bool Render(List<TexturedTriangle> t)
        {
            return true;
        }
        public bool Render(int textureIndex, TexturedTriangle t)
        {
            return true;
        }

        #endregion
        #region IGeometryRenderer Members


        /// <summary>
        /// The three optional colours default to null, one per triangle corner.
        /// </summary>
        public bool Render(BasicTriangle t, Color? p0 = null , Color? p1 = null , Color? p2 = null)
        {
            return true;
        }


        #endregion

        #region IGeometryRenderer Members

        public bool Render(List<ColoredTriangle> triangles)
        {
            return true;
        }

        public bool Render(List<BasicTriangle> triangles)
        {
            return true;
        }

        public bool Render(List<BasicPoint> polygon)
        {
            return true;
        }
        public bool Render(List<BasicLine> lineList)
        {
            return true;
        }
        #endregion
        #region IGeometryRenderer Members


        public bool Render(BasicPoint p, float size, Styles.PointStyle style)
        {
            return true;
        }

        public void Render(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
        }


        /// <summary>
        /// Works out the box text occupies around its anchor point; as shown it returns an empty
        /// rectangle.
        /// </summary>
        private RectangleF MakeTextRect(BasicPoint a, string b, Font c, TextAnchor d)
        {
            return default(RectangleF);
        }

        #endregion

        #region IGeometryRenderer Members


        public bool Render(BasicPoint location, BasicVector v)
        {
            return true;
        }

        #endregion
        #region IRenderTarget Members

        public void Render(BoundingBox boundingBox)
        {
        }

        public Point Origin
        {
            get
            {
                return default(Point);
            }
            set
            {
            }
        }

        public MillimetersPerPixel Scaling
        {
            get
            {
                // Returns null rather than the stored scaling, so callers must check before use.
                return null;
            }
            set
            {
            }
        }

        public float CalculatePixelSize()
        {
            // Always zero; callers dividing by this value would divide by zero.
            return 0;
        }

        public BasicVector GetScreenZAxis()
        {
            return default(BasicVector);
        }

        public Rectangle GetRenderedStringRect(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            return default(Rectangle);
        }

        public BasicPoint GetWorldCoordinate(BasicPoint screenCoordinate)
        {
            // Returns the default point whatever screen coordinate is given.
            return default(BasicPoint);
        }

        #endregion
        #region IGeometryRenderer Members

        public IVisibilityManager VisibilityManager
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #endregion

        private void DrawHandler(BasicTriangle t)
        {
        }
        private void DrawHandler(BasicLine l)
        {
        }
    }

}
