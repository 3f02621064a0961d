using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SlimDX;
using SlimDX.Direct3D9;

using GarviZo;
using PririRen;
using FenreLor;
using CalvoTia;


using BoundingBox = PririRen.BoundingBox;

namespace ValtaVel
{
    public partial class D3DView : Control, IGeometryRenderer
    {

        /// <summary>
        /// The values are not contiguous (0, 3, 4), so do not use them as array indices or as a
        /// count of zones.
        /// </summary>
        private enum HitZone : int
        {
            None = 0,
            Left = 3,
            Right = 4
        }

        #region "Enums"
        /// <summary>
        /// Selects which half of the split screen a camera, fit or hit test refers to: the flat
        /// nest view or the 3D preview.
        /// </summary>
        public enum CamView : int
        {
            NestView = 0,
            PreviewView = 1
        }

        /// <summary>
        /// Fixed camera presets for the preview view. The numeric values are explicit, so keep them
        /// unchanged for any code that stores or compares them as ints.
        /// </summary>
        public enum PreviewViewCam : int
        {
            Top = 0,
            Iso = 1,
            Side = 2,
            Front = 3,
            Back = 4,
            Left = 5,
            Right = 6

        }

        /// <summary>
        /// Says what a mouse drag is doing at the moment. Null means no mode is active.
        /// PassToParent hands the message on instead of handling it here.
        /// </summary>
        public enum MouseMessageMode : int
        {
            Null = 0,
            PassToParent = 1,
            DoPan = 2,
            DoZoom = 3,
            DoRotate = 4,
            DoMoveSplitter = 5
        }
        #endregion

        #region "Structs"
        /// <summary>
        /// Laid out sequentially so it matches the Win32 RECT that ValidateRect reads. Keep the
        /// four fields in this order (left, top, right, bottom). Win32 treats right and bottom as
        /// exclusive edges.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct RECT
        {
            //
            // Summary:
            //     The x-coordinate of the upper-left corner of the rectangle.
            public int left;

            //
            // Summary:
            //     The y-coordinate of the upper-left corner of the rectangle.
            public int top;

            //
            // Summary:
            //     The x-coordinate of the lower-right corner of the rectangle.
            public int right;

            //
            // Summary:
            //     The y-coordinate of the lower-right corner of the rectangle.
            public int bottom;
        }
        #endregion

        #region Fields
        float drawThickness;

        bool initialized;

        Cursor CorsRot;
        Cursor CorsPan;
        Cursor CorsZoomin;
        Cursor CorsZoomout;

        System.Windows.Forms.Timer MousOverTimer;

        List<RenderedGeometry> autoDraw;

        bool preserveBackgroundColorInSnapshot;

        string cursorHelpText;

        bool isBasicGraphics;
        bool showCursorHelp;

        SlimDX.Direct3D9.Direct3D direct3D;

        private VertexBuffer axisVertexes;
        private VertexBuffer crossVertexes;
        private VertexBuffer circleVertexes;

        /// <summary>
        /// Points at either nestCam or previewCam, whichever view is being worked on.
        /// </summary>
        protected Camera activeCamera;
        protected Camera nestCam;
        protected Camera previewCam;

        Color colorGradientFrom;
        Color colorGradientTo;

        bool disableGradientBackground;

        public List<RenderedGeometry> AutoDraw
        {
            get => default(List<RenderedGeometry>);
            set { }
        }

        public Color ColorGradientFrom
        {
            get => default(Color);
            set { }
        }

        public Color ColorGradientTo
        {
            get => default(Color);
            set { }
        }

        public bool IsBasicGraphics
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public float MaxTexelSize
        {
            get => default(float);
            set
            { }
        }



        static void updateCountForTexelSize(Camera o, ref int countForTexelSize) { }

        public int GetCountForTexelSize(bool preview)
        {
            return default(int);
        }

        public double nestWindowWidth { get; }

        float lastCameraFOV;

        public bool ShowCursorHelp
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public string CursorHelpText
        {
            set
            { }
        }

        int mouseWheelDelta;

        bool reverseWheelDelta;

        bool reverseRotation;

        public bool MouseZoomPlusForward
        {
            set { }
        }

        public bool MouseReverseRotation
        {
            set { }
        }

        public float GetPixelSize() { return default(float); }

        Color previewBackColor;

        Color currentBackColor;

        Color focusBackColor;
        Color noFocusBackColor;

        Color errorBackColor;
        Color warningBackColor;

        float surfaceAlpha;

        public Color PreviewViewBackColor
        {
            get => default(Color);
            set { }
        }

        public Color NestViewBackColor
        {
            set { }
        }

        public Color FocusBackColor
        {
            get => default(Color);
            set { }
        }

        public Color NoFocusBackColor
        {
            get => default(Color);
            set { }
        }

        public Color ErrorBackgroundColor
        {
            get => default(Color);
            set { }
        }

        public Color WarningBackgroundColor
        {
            get => default(Color);
            set { }
        }

        bool lightingEnabled;
        bool lightingTempDisabled;

        public bool LightingEnabled { get; set; }

        public void TempDisableLighting(bool disable)
        {
        }

        #endregion

        public Device Device { get; }

        public bool IsCameraPreview() { return default(bool); }

        public bool IsPreviewTop { get; }

        #region "Events"
        OnMouseUpHandler mouseButtonUp;
        OnMouseDownHandler mouseButtonDown;
        OnMouseDoubleClickedHandler mouseDoubleClicked;
        OnMouseEnterD3DHandler mouseEnterD3D;
        OnMouseLeaveD3DHandler mouseLeaveD3D;
        OnWindowSelectHandler windowSelect;

        public event OnMouseUpHandler MouseButtonUp
        {
            add { }
            remove { }
        }

        public event OnMouseDownHandler MouseButtonDown
        {
            add { }
            remove { }
        }

        public event OnMouseDoubleClickedHandler MouseDoubleClicked
        {
            add { }
            remove { }
        }

        public event OnMouseEnterD3DHandler MouseEnterD3D
        {
            add { }
            remove { }
        }

        public event OnMouseLeaveD3DHandler MouseLeaveD3D
        {
            add { }
            remove { }
        }

        public event OnWindowSelectHandler WindowSelect
        {
            add { }
            remove { }
        }

        MouseMessageMode mouseMessages;

        public MouseMessageMode MouseMessages { get; set; }

        #endregion

        bool inMouseMessage;
        bool controlLeftPressed;

        float viewTargetPercent;

        DefaultVisibilityManager defaultVisibilityManager;

        #region "Constructor"
        public D3DView() { }

        bool contextMenuTimeUp;

        public bool ContextMenuTimeUp { get; set; }

        bool mouseDownInSplitter;

        private void MouseOverTimer_Tick(object sender, EventArgs e)
        {
        }

        OnRenderHandler onRender;

        public event OnRenderHandler OnRender
        {
            add { }
            remove { }
        }

        public float ViewTargetPercent { get; set; }
        #endregion

        #region "Inits"
        int msaaSamples;

        public PresentParameters GetPresentParams() { return default(PresentParameters); }

        public bool InitializeEngine() { return default(bool); }

        bool _InitializeEngine()
        {
            return default(bool);
        }
        #endregion

        public CalvoTia.IVisibilityManager VisibilityManager { get; set; }

        #region "View Settings"
        /// <summary>
        /// The bounding sphere centre and radius are kept together. Change them together so the
        /// sphere stays consistent with the box it came from.
        /// </summary>
        BasicPoint boundingSphereCenter;
        double boundingSphereRadius;
        BasicPoint previewRotatePosition;

        public void SetActiveView(CamView cv)
        {
        }
        public void SetPreviewCamera(PreviewViewCam pvCam)
        {
        }

        public void GetBoundingSphere(BasicPoint pMax, BasicPoint pMin)
        {
        }

        public void FitView(BoundingBox allBBox)
        {
        }

        public void FitView(BoundingBox allBBox, CamView cv)
        {
        }

        /// <summary>
        /// padPercent is a fraction, not a percentage. The default 0.1f stands for a tenth.
        /// </summary>
        public void FitViews(BoundingBox nestBBox, BoundingBox previewBBox, float padPercent = 0.1f)
        {
        }

        public void FitNestView(BoundingBox allBBox, float padPercent = 0.1f)
        {
        }

        public void SetZplane(bool fromPreviewView, BoundingBox bbox)
        {
        }

        public void SetPreviewRotatePosition(BasicPoint center)
        {
        }

        public void FitPreviewView(BoundingBox allBBox)
        {
        }

        #endregion

        #region "Split Screen"
        /// <summary>
        /// Pixel position of the splitter between the nest and preview viewports.
        /// </summary>
        int splitPos;

        public int GetSplitPos() { return default(int); }

        public SlimDX.Direct3D9.Viewport GetNestViewport() { return default(SlimDX.Direct3D9.Viewport); }
        public SlimDX.Direct3D9.Viewport GetPreviewViewport() { return default(SlimDX.Direct3D9.Viewport); }
        #endregion

        #region "DX Init and Resources"

        void CreateLinearGradientBrushPattern()
        {
        }

        int VertexSize { get; }

        VertexFormat VertexFormatDefinition { get; }

        VertexBuffer LineVertexBuffer { get; }

        public void OnCreateVertexAxis()
        {
        }

        public void OnCreateVertexCross()
        {
        }

        public void OnCreateVertexCircle()
        {
        }

        void CreateSimpleLineVertexBufferPattern()
        {
        }

        void CreateShovelVertexBufferPattern()
        {  }

        void CreateCloudVertexBufferPattern()
        {
        }

        void CreateBillboardVertexBufferPattern()
        {
        }

        void CreateRefreshArrowsVertexBufferPattern()
        {
        }


        public void OnResetDevice() { }

        #endregion


        #region "Bunches"

        void UpdateBunchExport(Camera c)
        {

        }

        void UpdateBunch(RenderType renderType, ref Camera camera)
        {
        }

        #endregion

        #region "View Clipping"
        BoundingBox stencilDrawMask;

        public BoundingBox StencilDrawMask
        {
            get => default(BoundingBox);
            set { }
        }

        BoundingBox trimMask;

        public BoundingBox TrimMask
        {
            get => default(BoundingBox);
            set { }
        }
        #endregion

        bool culling;

        public bool Culling
        {
            get => default(bool);
            set { }
        }

        #region "Renders"
        public void Render() { }

        string version()
        {
            return default(string);
        }

        void SetupLights()
        {
        }

        void AddLight(Light light)
        {
        }

        Light CreateDirectionalLight(Vector3 direction, Color color, float intensity = 1f)
        {
            return default(Light);
        }

        Light CreateSpotLight(Vector3 position, Vector3 direction)
        {
            return default(Light);
        }

        Light CreatePointLight(Vector3 position)
        {
            return default(Light);
        }

        public Color CurrentBackgroundColor
        {
            get => default(Color);
        }

        void UpdateBackColor()
        {
        }

        Light RotateLight(Light light, double yaw, double pitch)
        {
            return default(Light);
        }

        void Render3D()
        {
        }

        void RenderNestView()
        {
        }

        void RenderPreviewView()
        {
        }

        void RenderOverlay()
        {
        }

        public bool DisableGradientBackground
        {
            get => default(bool);
            set { }
        }

        void DrawGradientBackground(SlimDX.Direct3D9.Viewport viewport, int width, int height)
        {
        }

        void DrawViewportBorder(SlimDX.Direct3D9.Viewport viewport)
        {
        }

        void ClearViewport(SlimDX.Direct3D9.Viewport viewport, Color color)
        {
        }

        void RenderAutoDraw()
        {
        }

        #region "3D Rendring"

        SlimDX.Direct3D9.Viewport fullViewport;

        /// <summary>
        /// The layers are created, selected and destroyed by index. An index must lie in the range
        /// given by the last CreateRenderLayers count.
        /// </summary>
        List<RenderLayer3D> renderLayers;

        public void CreateRenderLayers(int count)
        {
        }

        public void DestroyRenderLayers()
        {
        }

        public void SetRenderLayer(int index)
        {
        }

        public void SetLayerEffect(int index, RenderLayer3D.EffectTypes effectType)
        {
        }

        public RenderLayerEffect GetLayerEffect(int index)
        {
            return default(RenderLayerEffect);
        }

        private void ApplyRenderLayerEffect()
        {
        }

        private void RenderFullscreen()
        {
        }

        private void ResetRenderTarget()
        {
        }

        #endregion

        #region "..."

        public Vector3 GetMouseCoordinate()
        {
            return default(Vector3);
        }

        public Vector3 GetWorldCoordinate(float x, float y, float z)
        {
            return default(Vector3);
        }

        public BasicPoint GetWorldCoordinate(BasicPoint screenCoordinate)
        {
            return default(BasicPoint);
        }

        public PointF GetScreenCoordinate(BasicPoint location)
        {
            return default(PointF);
        }

        public BasicInfiniteLine GetPickLine()
        {
            return default(BasicInfiniteLine);
        }

        public float CalculatePixelSize()
        {
            return default(float);
        }
        #endregion

        #region "Utils"
        public Vector3 GetScreenXAxis()
        {
            return default(Vector3);
        }
        public Vector3 GetScreenYAxis()
        {
            return default(Vector3);
        }
        public BasicVector GetScreenZAxis()
        {
            return default(BasicVector);
        }

        #endregion

        #region "Graphics"
        public void UnloadTextures()
        {
        }

        void UnloadTexture(int index)
        {
        }

        void D3DView_Paint(object sender, PaintEventArgs e)
        {
        }

        void D3DView_Resize(object sender, EventArgs e)
        {
        }

        void UpdateCursor()
        {
        }

        bool mouseLeftDown;
        bool mouseRightDown;
        bool mouseMiddleDown;
        bool inDrag;

        public bool MouseLeftDown { get; }

        public bool MouseRightDown { get; }

        public bool MouseMiddleDown { get; }

        public bool InPanning { get; }

        public bool InRotating { get; }

        public bool InMode { get; }

        public bool InDrag { get; }

        public bool AnyMouseDown { get; }

        #endregion

        #region Events
        Point mouseDownLocation;
        Point lastMouseLocation;

        OnMouseMovedHandler onMouseMoved;

        MouseMessageMode currentMouseMessage;

        BoundingBox windowSelectBox;

        /*
        Generic User Mouse Events OnMouseDown OnMouseDown OnMousePick
        */
        public event OnMouseMovedHandler OnMouseMoved
        {
            add { }
            remove { }
        }

        public event OnMousePickHandler OnMousePick
        {
            add { }
            remove { }
        }

        void D3DView_MouseMove(object sender, MouseEventArgs e)
        {
        }

        static HitZone GetHitZone(Point location)
        {
            return default(HitZone);
        }

        public BasicVector GetPreviewOffsetVector(BasicVector vector)
        {
            return default(BasicVector);
        }

        BasicVector GetPickVector(Point location)
        {
            return default(BasicVector);
        }

        void D3DView_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        PickVectorChangedHandler pickVectorChanged;

        /*
        Modified Mouse Events OnPickVectorChanged

        */
        public event PickVectorChangedHandler OnPickVectorChanged
        {
            add { }
            remove { }
        }

        void RaisePickVectorChanged()
        {
        }

        PropertyChangedHandler propertyChanged;

        public event PropertyChangedHandler OnPropertyChanged
        {
            add { }
            remove { }
        }

        void RaisePropertyChanged(string propertyName)
        {
        }

        bool HandlePan(ref Point location, MouseEventArgs e)
        {
            return default(bool);
        }

        bool HandleRotate(ref BasicVector pickVector, ref Point location)
        {
            return default(bool);
        }

        CameraModifiedHandler cameraModified;

        public event CameraModifiedHandler OnCameraModified
        {
            add { }
            remove { }
        }

        void RaiseCameraModified()
        {
        }

        bool HandleZoom(MouseEventArgs e, ref BasicVector pickVector, ref Point location)
        {
            return default(bool);
        }

        void HandleMouseMessage(MouseEventArgs e)
        {
        }

        void D3DView_MouseDown(object sender, MouseEventArgs e)
        {
        }

        #endregion

        MouseButtons lastButtonDown;

        MouseMessageMode pendingMouseMessage;

        public Size MouseDownDelta()
        {
            return default(Size);
        }

        public MouseButtons LastButtonDown { get; private set; }

        void D3DView_MouseUp(object sender, MouseEventArgs e)
        {
        }

        void D3DView_MouseEnter(object sender, EventArgs e)
        {
        }

        void D3DView_MouseLeave(object sender, EventArgs e)
        {
        }

        void D3DView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        void D3DView_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        void D3DView_KeyDown(object sender, KeyEventArgs e)
        {
        }

        void D3DView_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /*
        KEY COMMAND !!!
        */
        public void KeyCommand(Keys code)
        {
        }

        public void ForcePan(Point p)
        {
        }

        /*
        Windows Messages
        */
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern short GetKeyState(int p0);

        /// <summary>
        /// Removes the given rectangle from the window's update region, so Windows sends no paint
        /// request for that area until it is invalidated again. The RECT is passed by ref because
        /// the native call takes a pointer.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern bool ValidateRect(IntPtr h, ref RECT r);

        RECT GetValidateRect()
        {
            return default(RECT);
        }

        /// <summary>
        /// Overridden to see raw window messages before the normal Control handling.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m) { base.WndProc(ref m); }

        void OnPaintMessage()
        {
        }

        bool In3DExportVariable = false;

        public bool In3DExport
        {
            get { return default(bool); }
            set { }
        }

        public string Export3DTextureLocation { get; private set; }

        // show pick ray
        bool PickRayVisible { get; }

        #region "Preview Snapshot"

        public bool PreservceBackgroundColorForSnapshot
        {
            get { return default(bool); }
            set { }
        }

        int snapshotQuality;
        public int SnapshotQuality { get; }

        public Bitmap GetPreviewSnapshot(SnapshotProgress progress, int quality)
        {
            return default(Bitmap);
        }

        public string Get3DGLB()
        {
            return default(string);
        }

        #endregion

        #region "Nest Snapshot"

        int lastBunchShapesCount;

        public Bitmap GetNestSnapshot(SnapshotProgress progress, int quality)
        {
            return default(Bitmap);
        }

        #endregion

        public void SetColor(Color c)
        {
        }

        void SetSampleNumber(int msaaSamples)
        {
        }

        string linearCode(string code)
        {
            return default(string);
        }

        byte[] LoadEffect(string filename)
        {
            return default(byte[]);
        }

        void SetBackAsIE(int state, bool force = false)
        {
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

        public bool Render(BasicPoint location, BasicVector v)
        {
            return default(bool);
        }

        public bool Render(BasicLine l)
        {
            return default(bool);
        }

        public bool Render(BasicArc a)
        {
            return default(bool);
        }

        public bool Render(List<BasicPoint> polygon)
        {
            return default(bool);
        }

        public bool Render(List<BasicLine> lineList)
        {
            return default(bool);
        }

        public float DrawThickness
        {
            get => default(float);
            set { }
        }

        bool RenderGeometry(IBasicGeometry geometry)
        {
            return default(bool);
        }

        public bool Render(IBasicGeometry e)
        {
            return default(bool);
        }

        /// <summary>
        /// Scene accumulated for 3D model export through SharpGLTF.
        /// </summary>
        SharpGLTF.Scenes.SceneBuilder builder;

        /// <summary>
        /// Material builders grouped in lists, one inner list per group.
        /// </summary>
        List<List<SharpGLTF.Materials.MaterialBuilder>> matList;

        string graphicCardInformations;

        bool fInformations;
        string fInformationsString = "";

        bool isHring;

        Bitmap lastHring;

        SnapshotProgress theSnapshotProgress;

        int fSolo;

        Color solidColor;

        /// <summary>
        /// Pairs with PushWorldMatrix and PopWorldMatrix. Every push needs a matching pop, or later
        /// drawing inherits a leftover transform.
        /// </summary>
        MatrixStack worldStack;

        Surface solidColorSurface;

        protected VertexBuffer vertexes;
        protected int vertexesSize;

        protected VertexBuffer vertexesTextured;
        protected int vertexesTexturedSize;

        protected VertexBuffer vertexesLighting;
        protected int vertexesLightingSize;

        BasicTesselation ctrTess;

        float minTexelSize;

        List<LargeTexture> preloadedLargeTextures;

        LargeTexture lastPreloadedLargeTexture;

        float maxTexelSize;

        /// <summary>
        /// Device fonts cached per System.Drawing.Font, so each font is created on the device only
        /// once.
        /// </summary>
        Dictionary<System.Drawing.Font, SlimDX.Direct3D9.Font> fontsOfDevice;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix WorldMatrix
        {
            get => default(BasicMatrix);
            set { }
        }

        public void PushWorldMatrix() { }

        public void PopWorldMatrix() { }

        BasicMatrix GetCurrentWorldMatrix()
        {
            return default(BasicMatrix);
        }

        public static SlimDX.Matrix GetSlimDXMatrix(ref BasicMatrix m)
        {
            return default(SlimDX.Matrix);
        }

        public event WorldMatrixChangedHandler OnWorldMatrixChanged
        {
            add { }
            remove { }
        }

        void UpdateDeviceWorldMatrix(Matrix m)
        {
        }

        public void MultWorldMatrix(BasicMatrix m)
        {
        }

        public void MultWorldMatrix(ref BasicMatrix m)
        {
        }

        public void LoadTexture(TextureHandle handle)
        {
        }

        List<RenderedGeometry> makeDrawList;

        public void PreloadLargeTexture(LargeTexture texture)
        {
        }

        public TextureHandle BuildTexture(Imaging.EditableBitmap texture, float texelSize)
        {
            return default(TextureHandle);
        }

        public bool Render(TexturedTriangle t)
        {
            return default(bool);
        }

        public void Render(BoundingBox boundingBox)
        {
        }

        public bool Render(List<TexturedTriangle> t)
        {
            return default(bool);
        }

        int textureRenderingIndex;

        public void SetSubtexture(int textureIndex)
        {
        }


        void RenderSubTexturedTriangles(BoundingBox bounds, bool clip)
        {
        }

        public bool Render(int textureIndex, TexturedTriangle t)
        {
            return default(bool);
        }

        public bool Render(List<BasicTriangle> triangles)
        {
            return default(bool);
        }

        System.Numerics.Matrix4x4 GetExportWorldMatrix()
        {
            return default(System.Numerics.Matrix4x4);
        }

        public bool Render(BasicTriangle t, System.Drawing.Color? p0 = null, System.Drawing.Color? p1 = null, System.Drawing.Color? p2 = null)
        {
            return default(bool);
        }

        public bool Render(List<ColoredTriangle> triangles)
        {
            return default(bool);
        }

        public Rectangle GetRenderedStringRect(BasicPoint location, string s, System.Drawing.Font font, Color color, TextAnchor anchor)
        {
            return default(Rectangle);
        }

        static Rectangle MeasureString(string s, TextAnchor anchor, ref Point sLocation, SlimDX.Direct3D9.Font font)
        {
            return default(Rectangle);
        }

        SlimDX.Direct3D9.Font GetDeviceFont(System.Drawing.FontFamily family, float emSize, System.Drawing.FontStyle style)
        {
            return default(SlimDX.Direct3D9.Font);
        }

        public void Render(BasicPoint location, string s, System.Drawing.Font font, Color color, TextAnchor anchor)
        {
        }

        public void Render(BasicPoint location, string s, System.Drawing.Font font, Color color, TextAnchor anchor, bool outline)
        {
        }

        void DrawString(string s, Color color, TextAnchor anchor, SlimDX.Direct3D9.Font font, Point sLocation)
        {
        }

        public bool Render(List<BasicPoint> points, float size, Styles.PointStyle style)
        {
            return default(bool);
        }

        public bool Render(BasicPoint p, float size, Styles.PointStyle style)
        {
            return default(bool);
        }

        /// <summary>
        /// Must come before EndBuildRenderedGeometry. Geometry rendered between the two calls is
        /// collected into the returned RenderedGeometry.
        /// </summary>
        public void BeginBuildRenderedGeometry()
        {
        }

        public RenderedGeometry EndBuildRenderedGeometry()
        {
            return default(RenderedGeometry);
        }

        public ISubRender GetSubRender()
        {
            return default(ISubRender);
        }

        public InteractionFlags GetInteractionFlags()
        {
            return default(InteractionFlags);
        }
        #endregion

        #region "Disposal"

        IContainer components;
        ToolTip toolTip;

        /// <summary>
        /// Standard dispose pattern. Managed components and the tooltip are released only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        void InitializeComponent()
        {
        }

        void ReleaseResources()
        {
        }

        #endregion
    }
}
