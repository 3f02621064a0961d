/*
 * A Windows Forms control that draws a layout with Direct3D 9 through SlimDX in two side-by-side
 * viewports, each with its own camera: a nest view left of a movable splitter and a preview view
 * right of it. Mouse and key handlers make the camera of the half that was pressed the active one.
 * They turn drags, wheel turns and arrow keys into pan, rotate and zoom, and raise camera, pick
 * and window-selection events. Callers draw through the Render overloads, which read a shared
 * solid colour and world-matrix stack. Drawing goes straight to the device, or, between
 * BeginBuildRenderedGeometry and EndBuildRenderedGeometry, into a RenderedGeometry handed back for
 * later frames. Without a device, the cameras, picking and layout logic still run and the control
 * paints a plain background.
 */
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
using ValtaVel.Internal;


using BoundingBox = PririRen.BoundingBox;

namespace ValtaVel
{
    public partial class D3DView : Control, IGeometryRenderer
    {

        private enum HitZone : int
        {
            None = 0,
            Left = 3,
            Right = 4
        }

        #region "Enums"
        public enum CamView : int
        {
            NestView = 0,
            PreviewView = 1
        }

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
        /// Laid out in field order like the Win32 RECT, so it can be passed by reference to
        /// ValidateRect.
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

        /// <summary>
        /// Geometries drawn in both views, in list order, on every frame through Render3D;
        /// snapshots draw them too.
        /// </summary>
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
        /// Picking, panning, key zoom and the screen conversions all use this camera; a mouse press
        /// sets it to the camera of the half pressed, and it only ever refers to nestCam or
        /// previewCam.
        /// </summary>
        protected Camera activeCamera;
        protected Camera nestCam;
        protected Camera previewCam;

        Color colorGradientFrom;
        Color colorGradientTo;

        bool disableGradientBackground;

        public List<RenderedGeometry> AutoDraw
        {
            get
            {
                return autoDraw;
            }
            set {
                autoDraw = value;
            }
        }

        public Color ColorGradientFrom
        {
            get
            {
                return colorGradientFrom;
            }
            set {
                colorGradientFrom = value;
            }
        }

        public Color ColorGradientTo
        {
            get
            {
                return colorGradientTo;
            }
            set {
                colorGradientTo = value;
            }
        }

        public bool IsBasicGraphics
        {
            get
            {
                return isBasicGraphics;
            }
            set
            {
                isBasicGraphics = value;
            }
        }

        public float MaxTexelSize
        {
            get
            {
                return maxTexelSize;
            }
            set
            {
                maxTexelSize = value;
            }
        }



        static void updateCountForTexelSize(Camera o, ref int countForTexelSize) { }

        public int GetCountForTexelSize(bool preview)
        {
            return default(int);
        }

        /// <summary>
        /// The nest viewport is splitPos wide, so this is 0 while the splitter sits at the far
        /// left.
        /// </summary>
        public double nestWindowWidth => GetNestViewport().Width;

        float lastCameraFOV;

        public bool ShowCursorHelp
        {
            get
            {
                return showCursorHelp;
            }
            set
            {
                showCursorHelp = value;
            }
        }

        public string CursorHelpText
        {
            set
            {
                cursorHelpText = value;
                // The text is stored even when help is off; only the tooltip waits for
                // ShowCursorHelp.
                if (showCursorHelp && toolTip != null)
                    toolTip.SetToolTip(this, value);
            }
        }

        int mouseWheelDelta;

        /// <summary>
        /// When set, wheel deltas are negated before zooming, so forward and back swap their
        /// effects.
        /// </summary>
        bool reverseWheelDelta;

        bool reverseRotation;

        public bool MouseZoomPlusForward
        {
            set {
                reverseWheelDelta = value;
            }
        }

        public bool MouseReverseRotation
        {
            set {
                // When set, HandleRotate negates both the horizontal and vertical angle.
                reverseRotation = value;
            }
        }

        /// <summary>
        /// The active camera's pixel size, so it follows the half last pressed.
        /// </summary>
        public float GetPixelSize() { return CalculatePixelSize(); }

        Color previewBackColor;

        Color currentBackColor;

        Color focusBackColor;
        Color noFocusBackColor;

        Color errorBackColor;
        Color warningBackColor;

        float surfaceAlpha;

        public Color PreviewViewBackColor
        {
            get
            {
                return previewBackColor;
            }
            set {
                previewBackColor = value;
            }
        }

        public Color NestViewBackColor
        {
            // Writes the same colour as FocusBackColor and repaints with it while the view has
            // focus.
            set {
                focusBackColor = value;
                UpdateBackColor();
            }
        }

        public Color FocusBackColor
        {
            get
            {
                return focusBackColor;
            }
            set {
                focusBackColor = value;
                UpdateBackColor();
            }
        }

        public Color NoFocusBackColor
        {
            get
            {
                return noFocusBackColor;
            }
            set {
                noFocusBackColor = value;
                UpdateBackColor();
            }
        }

        public Color ErrorBackgroundColor
        {
            get
            {
                return errorBackColor;
            }
            set {
                errorBackColor = value;
            }
        }

        public Color WarningBackgroundColor
        {
            get
            {
                return warningBackColor;
            }
            set {
                warningBackColor = value;
            }
        }

        bool lightingEnabled;
        /// <summary>
        /// When true, SetupLights switches lighting off whatever LightingEnabled says; it is read
        /// on every preview draw and every lit snapshot tile.
        /// </summary>
        bool lightingTempDisabled;
        /// <summary>
        /// The number of lights set on the device so far.
        /// </summary>
        int lightCount;

        public bool LightingEnabled { get; set; }

        public void TempDisableLighting(bool disable)
        {
            lightingTempDisabled = disable;
        }

        #endregion

        public Device Device { get; private set; }

        public bool IsCameraPreview() { return activeCamera == previewCam; }

        public bool IsPreviewTop => previewCam.IsTopView;

        #region "Events"
        OnMouseUpHandler mouseButtonUp;
        OnMouseDownHandler mouseButtonDown;
        OnMouseDoubleClickedHandler mouseDoubleClicked;
        OnMouseEnterD3DHandler mouseEnterD3D;
        OnMouseLeaveD3DHandler mouseLeaveD3D;
        OnWindowSelectHandler windowSelect;

        public event OnMouseUpHandler MouseButtonUp
        {
            add {
                mouseButtonUp += value;
            }
            remove {
                mouseButtonUp -= value;
            }
        }

        public event OnMouseDownHandler MouseButtonDown
        {
            add {
                mouseButtonDown += value;
            }
            remove {
                mouseButtonDown -= value;
            }
        }

        public event OnMouseDoubleClickedHandler MouseDoubleClicked
        {
            add {
                mouseDoubleClicked += value;
            }
            remove {
                mouseDoubleClicked -= value;
            }
        }

        public event OnMouseEnterD3DHandler MouseEnterD3D
        {
            add {
                mouseEnterD3D += value;
            }
            remove {
                mouseEnterD3D -= value;
            }
        }

        public event OnMouseLeaveD3DHandler MouseLeaveD3D
        {
            add {
                mouseLeaveD3D += value;
            }
            remove {
                mouseLeaveD3D -= value;
            }
        }

        public event OnWindowSelectHandler WindowSelect
        {
            add {
                windowSelect += value;
            }
            remove {
                windowSelect -= value;
            }
        }

        MouseMessageMode mouseMessages;

        public MouseMessageMode MouseMessages { get; set; }

        #endregion

        bool inMouseMessage;
        bool controlLeftPressed;

        float viewTargetPercent;

        DefaultVisibilityManager defaultVisibilityManager;

        #region "Constructor"
        /// <summary>
        /// The view starts with a nest camera looking straight down on the layout plane and a
        /// preview camera; InitializeEngine makes the device.
        /// </summary>
        public D3DView()
        {
            InitializeComponent();
            // Both cameras start 1000 units out along -z from the origin and look at it, with near
            // and far planes at 1 and 100000 until a fit narrows them.
            nestCam = new Camera { NearPlane = 1, FarPlane = 100000 };
            nestCam.SetTargetPosition(0, 0, 0);
            nestCam.SetCameraPosition(0, 0, -1000);
            previewCam = new Camera { NearPlane = 1, FarPlane = 100000, AllowOverRotate = true };
            previewCam.SetTargetPosition(0, 0, 0);
            previewCam.SetCameraPosition(0, 0, -1000);
            // Until a press picks a half, picking and key commands go through the nest camera.
            activeCamera = nestCam;
            // With the whole width given to the nest view, the preview viewport is 0 wide. It is
            // neither drawn nor reachable by the splitter until ViewTargetPercent drops below 1
            // and the control resizes.
            ViewTargetPercent = 1;
            // Every Render overload draws under the top of this stack.
            worldStack = new MatrixStack();
            autoDraw = new List<RenderedGeometry>();
            renderLayers = new List<RenderLayer3D>();
            showCursorHelp = true;
            focusBackColor = Color.FromArgb(64, 64, 64);
            noFocusBackColor = Color.FromArgb(48, 48, 48);
            previewBackColor = Color.FromArgb(80, 80, 80);
            currentBackColor = focusBackColor;
            // The control listens to its own events; the public mouse events are raised from these
            // handlers after the view has done its own handling.
            Paint += D3DView_Paint;
            Resize += D3DView_Resize;
            MouseMove += D3DView_MouseMove;
            MouseDown += D3DView_MouseDown;
            MouseUp += D3DView_MouseUp;
            MouseWheel += D3DView_MouseWheel;
            MouseEnter += D3DView_MouseEnter;
            MouseLeave += D3DView_MouseLeave;
            MouseDoubleClick += D3DView_MouseDoubleClick;
            KeyPress += D3DView_KeyPress;
            KeyDown += D3DView_KeyDown;
            KeyUp += D3DView_KeyUp;
        }

        bool contextMenuTimeUp;

        public bool ContextMenuTimeUp { get; set; }

        bool mouseDownInSplitter;

        private void MouseOverTimer_Tick(object sender, EventArgs e)
        {
            // The timer stops on its first tick, so it only flags once that its half-second
            // interval has passed.
            MousOverTimer.Stop();
            ContextMenuTimeUp = true;
        }

        OnRenderHandler onRender;

        public event OnRenderHandler OnRender
        {
            add {
                onRender += value;
            }
            remove {
                onRender -= value;
            }
        }

        public float ViewTargetPercent { get; set; }
        #endregion

        #region "Inits"
        int msaaSamples;

        public PresentParameters GetPresentParams()
        {
            // Width and height are kept at least 1 so a collapsed control still yields a back
            // buffer size. msaaSamples is cast straight to MultisampleType, where 0 is no
            // multisampling.
            return new PresentParameters
            {
                Windowed = true,
                BackBufferWidth = Math.Max(1, ClientSize.Width),
                BackBufferHeight = Math.Max(1, ClientSize.Height),
                EnableAutoDepthStencil = true,
                Multisample = (MultisampleType)msaaSamples
            };
        }

        /// <summary>
        /// Makes the Direct3D device. Where there is none (no Direct3D here), the answer is false and the
        /// view stays a plain control whose cameras, picking and layers still work.
        /// </summary>
        public bool InitializeEngine()
        {
            // A SlimDX failure while making Direct3D or the device leaves initialized false, so
            // Paint falls back to the plain background and Render draws nothing.
            try
            {
                initialized = _InitializeEngine();
            }
            catch (SlimDXException)
            {
                initialized = false;
            }
            return initialized;
        }

        /// <summary>
        /// The engine starts once the view has a window to draw in.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            // The device is bound to the window handle, so the engine can only start once the
            // handle exists.
            base.OnHandleCreated(e);
            InitializeEngine();
        }

        bool _InitializeEngine()
        {
            direct3D = new Direct3D();
            // A hardware device with hardware vertex processing on adapter 0, presenting into this
            // control's window at its current client size.
            Device = new Device(direct3D, 0, DeviceType.Hardware, Handle, CreateFlags.HardwareVertexProcessing, GetPresentParams());
            // Render layers made before the device existed get their render targets here.
            OnResetDevice();
            return true;
        }
        #endregion

        public CalvoTia.IVisibilityManager VisibilityManager { get; set; }

        #region "View Settings"
        BasicPoint boundingSphereCenter;
        double boundingSphereRadius;
        BasicPoint previewRotatePosition;

        public void SetActiveView(CamView cv)
        {
            activeCamera = cv == CamView.NestView ? nestCam : previewCam;
        }
        /// <summary>
        /// Puts the preview camera at one of the fixed positions around the bounding sphere.
        /// </summary>
        public void SetPreviewCamera(PreviewViewCam pvCam)
        {
            // Before any fit there is no sphere, so the target falls back to a default point and
            // the distance to the camera's current distance.
            BasicPoint c = boundingSphereCenter ?? new BasicPoint();
            // Three radii from the centre: a sphere of radius 50 puts the camera 150 away.
            float distance = (float)(boundingSphereRadius > 0 ? boundingSphereRadius * 3 : previewCam.Distance);
            BasicVector direction;
            // Each case gives the direction from the target to the camera; the default (Top) puts
            // the camera on the -z side, as the nest camera is.
            switch (pvCam)
            {
                case PreviewViewCam.Iso: direction = new BasicVector(1, -1, -1); break;
                case PreviewViewCam.Side: direction = new BasicVector(0, -1, 0); break;
                case PreviewViewCam.Front: direction = new BasicVector(0, -1, -0.0001); break;
                case PreviewViewCam.Back: direction = new BasicVector(0, 1, -0.0001); break;
                case PreviewViewCam.Left: direction = new BasicVector(-1, 0, -0.0001); break;
                case PreviewViewCam.Right: direction = new BasicVector(1, 0, -0.0001); break;
                default: direction = new BasicVector(0, 0, -1); break;
            }
            // Iso example: (1,-1,-1) normalises to about (0.577,-0.577,-0.577), so at distance 150
            // the camera sits about (86.6,-86.6,-86.6) from the centre.
            direction = direction.Normalized() * distance;
            previewCam.SetTargetPosition((float)c.x, (float)c.y, (float)c.z);
            previewCam.SetCameraPosition((float)(c.x + direction.x), (float)(c.y + direction.y), (float)(c.z + direction.z));
            // Top and Iso keep world +y up on screen; the side views, which look across the
            // layout, put world -z up.
            previewCam.SetCameraUpAxis(pvCam == PreviewViewCam.Top || pvCam == PreviewViewCam.Iso ? new Vector3(0, 1, 0) : new Vector3(0, 0, -1));
            // Listeners hear of the move and the control repaints.
            RaiseCameraModified();
        }

        public void GetBoundingSphere(BasicPoint pMax, BasicPoint pMin)
        {
            // Example: pMin (0,0,0) and pMax (30,40,0) give centre (15,20,0) and radius 25, half
            // the box diagonal of 50.
            boundingSphereCenter = new BasicPoint((pMax.x + pMin.x) / 2, (pMax.y + pMin.y) / 2, (pMax.z + pMin.z) / 2);
            boundingSphereRadius = pMax.DistanceFrom(pMin) / 2;
        }

        public void FitView(BoundingBox allBBox)
        {
            // Fits whichever view is active now.
            FitView(allBBox, IsCameraPreview() ? CamView.PreviewView : CamView.NestView);
        }

        public void FitView(BoundingBox allBBox, CamView cv)
        {
            if (cv == CamView.NestView)
                FitNestView(allBBox);
            else
                FitPreviewView(allBBox);
        }

        public void FitViews(BoundingBox nestBBox, BoundingBox previewBBox, float padPercent = 0.1f)
        {
            FitNestView(nestBBox, padPercent);
            FitPreviewView(previewBBox);
        }

        /// <summary>
        /// Looks straight down on the box's centre from the distance at which the box, padded by
        /// padPercent, fills the nest viewport.
        /// </summary>
        public void FitNestView(BoundingBox allBBox, float padPercent = 0.1f)
        {
            // A missing or empty box leaves the camera and its planes as they are.
            if (allBBox == null || allBBox.IsEmpty)
                return;
            SlimDX.Direct3D9.Viewport viewport = GetNestViewport();
            // The camera takes the current nest viewport, so its aspect and pixel size match what
            // is drawn; the sides are kept at least 1 so the aspect below never divides by zero.
            nestCam.Viewport = viewport;
            nestCam.Width = Math.Max(1, viewport.Width);
            nestCam.Height = Math.Max(1, viewport.Height);
            BasicPoint center = allBBox.Centroid;
            double aspect = nestCam.Width / nestCam.Height;
            // The box height, or its width brought to height terms by the aspect, whichever needs
            // more room, is padded and halved. For an 800 by 400 viewport (aspect 2) and a 1000 by
            // 300 box: max(300, 500) = 500, times 1.1 over 2, gives 275.
            double halfHeight = Math.Max(allBBox.Height, allBBox.Width / aspect) * (1 + padPercent) / 2;
            // The distance at which a half-angle of π/8 (22.5°) spans halfHeight: 275 / 0.4142 is
            // about 664.
            float distance = (float)(halfHeight / Math.Tan(Math.PI / 8));
            nestCam.SetCameraUpAxis(new Vector3(0, 1, 0));
            nestCam.SetTargetPosition((float)center.x, (float)center.y, (float)center.z);
            // The camera stays on the -z side of the centre, as in the constructor, looking along
            // +z.
            nestCam.SetCameraPosition((float)center.x, (float)center.y, (float)center.z - distance);
            // Runs after the move so the planes use the new distance.
            SetZplane(false, allBBox);
            RaiseCameraModified();
        }

        public void SetZplane(bool fromPreviewView, BoundingBox bbox)
        {
            Camera c = fromPreviewView ? previewCam : nestCam;
            // The box diagonal plus its z extent; a flat 1000 by 300 box gives about 1044 + 0.
            double depth = bbox.max.DistanceFrom(bbox.min) + (bbox.max.z - bbox.min.z);
            // The near plane comes in by depth but never nearer than a hundredth of the distance:
            // at distance 664 and depth 1044, max(6.64, -380) gives 6.64.
            c.NearPlane = (float)Math.Max(c.Distance / 100, c.Distance - depth);
            // Far lies at twice the distance plus depth: 1328 + 1044 = 2372 in the same example.
            c.FarPlane = (float)(c.Distance + depth + c.Distance);
        }

        public void SetPreviewRotatePosition(BasicPoint center)
        {
            // When set, the preview rotates about this point; HandleRotate falls back to the
            // sphere centre and then to the camera target.
            previewRotatePosition = center;
        }

        public void FitPreviewView(BoundingBox allBBox)
        {
            if (allBBox == null || allBBox.IsEmpty)
                return;
            SlimDX.Direct3D9.Viewport viewport = GetPreviewViewport();
            // As in the nest fit, the camera takes its viewport and a size of at least 1 by 1.
            previewCam.Viewport = viewport;
            previewCam.Width = Math.Max(1, viewport.Width);
            previewCam.Height = Math.Max(1, viewport.Height);
            // The sphere must come first: SetPreviewCamera reads its centre and radius, and the
            // rotate point is pinned to the same centre.
            GetBoundingSphere(allBBox.max, allBBox.min);
            SetPreviewRotatePosition(boundingSphereCenter);
            SetPreviewCamera(PreviewViewCam.Iso);
            // After the move, as in the nest fit, so the planes follow the new distance.
            SetZplane(true, allBBox);
        }

        #endregion

        #region "Split Screen"
        /// <summary>
        /// Splitter position in client pixels: the nest view covers x from 0 up to it, the preview
        /// the rest.
        /// </summary>
        int splitPos;

        public int GetSplitPos() { return splitPos; }

        /// <summary>
        /// The nest view lies left of the splitter, the preview right of it.
        /// </summary>
        public SlimDX.Direct3D9.Viewport GetNestViewport() { return new SlimDX.Direct3D9.Viewport { X = 0, Y = 0, Width = splitPos, Height = ClientSize.Height, MinZ = 0, MaxZ = 1 }; }
        /// <summary>
        /// The preview starts at splitPos and takes the rest, so it is 0 wide while the splitter
        /// sits at the right edge.
        /// </summary>
        public SlimDX.Direct3D9.Viewport GetPreviewViewport() { return new SlimDX.Direct3D9.Viewport { X = splitPos, Y = 0, Width = ClientSize.Width - splitPos, Height = ClientSize.Height, MinZ = 0, MaxZ = 1 }; }
        #endregion

        #region "DX Init and Resources"

        void CreateLinearGradientBrushPattern()
        {
        }

        /// <summary>
        /// The pattern buffers hold coloured vertices.
        /// </summary>
        int VertexSize { get { return ColoredVertex.Size; } }

        VertexFormat VertexFormatDefinition { get { return ColoredVertex.Format; } }

        VertexBuffer LineVertexBuffer { get; set; }

        /// <summary>
        /// The three unit axes from the origin as a line list: x red, y green, z blue.
        /// </summary>
        public void OnCreateVertexAxis()
        {
            int x = Color.Red.ToArgb(), y = Color.Green.ToArgb(), z = Color.Blue.ToArgb();
            // Any earlier buffer is released before the new one replaces it; with no device the
            // field becomes null.
            axisVertexes?.Dispose();
            axisVertexes = CreatePatternBuffer(new[]
            {
                new ColoredVertex(0, 0, 0, x), new ColoredVertex(1, 0, 0, x),
                new ColoredVertex(0, 0, 0, y), new ColoredVertex(0, 1, 0, y),
                new ColoredVertex(0, 0, 0, z), new ColoredVertex(0, 0, 1, z)
            });
        }

        /// <summary>
        /// A cross of unit half-size about the origin as a line list, in white.
        /// </summary>
        public void OnCreateVertexCross()
        {
            int white = Color.White.ToArgb();
            crossVertexes?.Dispose();
            crossVertexes = CreatePatternBuffer(new[]
            {
                new ColoredVertex(-1, 0, 0, white), new ColoredVertex(1, 0, 0, white),
                new ColoredVertex(0, -1, 0, white), new ColoredVertex(0, 1, 0, white)
            });
        }

        /// <summary>
        /// The unit circle about the origin as a line list of 32 sides, in white.
        /// </summary>
        public void OnCreateVertexCircle()
        {
            int white = Color.White.ToArgb();
            // Segment i runs from angle i·π/16 to (i+1)·π/16, steps of 11.25°, so the last segment
            // ends at 2π and closes the circle; each pair of entries is one segment.
            ColoredVertex[] vertices = new ColoredVertex[64];
            for (int i = 0; i < 32; i++)
            {
                vertices[2 * i] = new ColoredVertex((float)Math.Cos(i * Math.PI / 16), (float)Math.Sin(i * Math.PI / 16), 0, white);
                vertices[2 * i + 1] = new ColoredVertex((float)Math.Cos((i + 1) * Math.PI / 16), (float)Math.Sin((i + 1) * Math.PI / 16), 0, white);
            }
            circleVertexes?.Dispose();
            circleVertexes = CreatePatternBuffer(vertices);
        }

        /// <summary>
        /// A unit line along x from the origin, in white.
        /// </summary>
        void CreateSimpleLineVertexBufferPattern()
        {
            int white = Color.White.ToArgb();
            LineVertexBuffer?.Dispose();
            LineVertexBuffer = CreatePatternBuffer(new[] { new ColoredVertex(0, 0, 0, white), new ColoredVertex(1, 0, 0, white) });
        }

        /// <summary>
        /// The vertices in a vertex buffer on the device; none without a device.
        /// </summary>
        VertexBuffer CreatePatternBuffer(ColoredVertex[] vertices)
        {
            // Without a device the result is null, and callers store that null.
            if (Device == null)
                return null;
            // The size is in bytes, the vertex count times ColoredVertex.Size; buffers in the
            // managed pool come through a device reset without being remade.
            VertexBuffer buffer = new VertexBuffer(Device, vertices.Length * VertexSize, Usage.WriteOnly, VertexFormatDefinition, Pool.Managed);
            // Offsets of 0 and 0 lock the whole buffer; it is unlocked before any draw reads it.
            DataStream stream = buffer.Lock(0, 0, LockFlags.None);
            stream.WriteRange(vertices);
            buffer.Unlock();
            return buffer;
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


        public void OnResetDevice()
        {
            // The render layers remake the render targets a reset released.
            foreach (RenderLayer3D layer in renderLayers)
                layer.OnResetDevice();
        }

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
            get
            {
                return stencilDrawMask;
            }
            set {
                stencilDrawMask = value;
            }
        }

        BoundingBox trimMask;

        public BoundingBox TrimMask
        {
            get
            {
                return trimMask;
            }
            set {
                trimMask = value;
            }
        }
        #endregion

        bool culling;

        public bool Culling
        {
            get
            {
                return culling;
            }
            set {
                culling = value;
            }
        }

        #region "Renders"
        /// <summary>
        /// Draws the nest view and, right of the splitter, the preview; without a device nothing is
        /// drawn (the control paints its background instead).
        /// </summary>
        public void Render()
        {
            // Nothing is drawn before InitializeEngine succeeds or after ReleaseResources.
            if (!initialized || Device == null)
                return;
            // Both viewports draw inside one BeginScene and EndScene pair and are shown by the
            // single Present in StopRender.
            StartRender();
            // Each clear is confined to its viewport, so the nest and preview colours never
            // overwrite each other.
            ClearViewport(GetNestViewport(), currentBackColor);
            RenderNestView();
            // With the splitter at the right edge the preview has no width and is skipped.
            if (GetPreviewViewport().Width > 0)
            {
                ClearViewport(GetPreviewViewport(), previewBackColor);
                RenderPreviewView();
            }
            RenderOverlay();
            StopRender();
            // OnRender fires after Present, once the frame has been shown.
            onRender?.Invoke(this, EventArgs.Empty);
        }

        string version()
        {
            return graphicCardInformations ?? (Device == null ? "Direct3D 9: no device" : "Direct3D 9");
        }

        void SetupLights()
        {
            // A key light from above left, a weaker fill light from the other side, and a light
            // from below so undersides are not black; lighting follows LightingEnabled unless it is held off.
            lightCount = 0;
            // The key light shines along (-1,-1,1), which normalises to about
            // (-0.577,-0.577,0.577).
            AddLight(CreateDirectionalLight(new Vector3(-1, -1, 1), Color.White));
            // Turned by π about z, the same direction becomes about (0.577,0.577,0.577), so the
            // fill comes from the opposite side at half strength.
            AddLight(RotateLight(CreateDirectionalLight(new Vector3(-1, -1, 1), Color.White, 0.5f), Math.PI, 0));
            // A quarter-strength light along -z; each AddLight takes the next slot, so the three
            // lights fill slots 0, 1 and 2.
            AddLight(CreateDirectionalLight(new Vector3(0, 0, -1), Color.White, 0.25f));
            Device.SetRenderState(RenderState.Lighting, LightingEnabled && !lightingTempDisabled);
        }

        void AddLight(Light light)
        {
            // The slot is lightCount, which SetupLights resets to 0, so repeated setups reuse the
            // same three slots.
            Device.SetLight(lightCount, light);
            Device.EnableLight(lightCount, true);
            lightCount++;
        }

        Light CreateDirectionalLight(Vector3 direction, Color color, float intensity = 1f)
        {
            // Intensity scales the colour channels but not alpha: white at 0.5 gives alpha 1 with
            // red, green and blue at 0.5.
            return new Light
            {
                Type = LightType.Directional,
                Direction = Vector3.Normalize(direction),
                Diffuse = new Color4(color.A / 255f, color.R / 255f * intensity, color.G / 255f * intensity, color.B / 255f * intensity)
            };
        }

        Light CreateSpotLight(Vector3 position, Vector3 direction)
        {
            // Inner cone π/8 and outer cone π/4 with linear falloff between them. Constant
            // attenuation 1 keeps the brightness level with distance within the 100000 range.
            return new Light
            {
                Type = LightType.Spot,
                Position = position,
                Direction = Vector3.Normalize(direction),
                Diffuse = new Color4(Color.White),
                Range = 100000,
                Attenuation0 = 1,
                Falloff = 1,
                Theta = (float)(Math.PI / 8),
                Phi = (float)(Math.PI / 4)
            };
        }

        Light CreatePointLight(Vector3 position)
        {
            // Like the spot light, constant attenuation 1 keeps the brightness level within the
            // range.
            return new Light
            {
                Type = LightType.Point,
                Position = position,
                Diffuse = new Color4(Color.White),
                Range = 100000,
                Attenuation0 = 1
            };
        }

        public Color CurrentBackgroundColor
        {
            get => currentBackColor;
        }

        void UpdateBackColor()
        {
            // Focused picks which of the two colours is current, and Invalidate repaints with it.
            currentBackColor = Focused ? focusBackColor : noFocusBackColor;
            Invalidate();
        }

        Light RotateLight(Light light, double yaw, double pitch)
        {
            // Yaw turns the direction about the z axis, pitch about the x axis.
            Vector3 d = light.Direction;
            // Yaw first: (x cos − y sin, x sin + y cos, z) turns the direction about z.
            double cy = Math.Cos(yaw), sy = Math.Sin(yaw), cp = Math.Cos(pitch), sp = Math.Sin(pitch);
            Vector3 turned = new Vector3((float)(d.X * cy - d.Y * sy), (float)(d.X * sy + d.Y * cy), d.Z);
            // Then pitch turns the new y and z about x; with pitch 0 this step leaves the
            // direction unchanged.
            light.Direction = new Vector3(turned.X, (float)(turned.Y * cp - turned.Z * sp), (float)(turned.Y * sp + turned.Z * cp));
            return light;
        }

        void Render3D()
        {
            // Both views and the snapshots draw the same AutoDraw list; only the cameras and
            // lights differ.
            RenderAutoDraw();
        }

        /// <summary>
        /// The nest camera's view and projection on its viewport, then the scene.
        /// </summary>
        void RenderNestView()
        {
            Device.Viewport = GetNestViewport();
            // The nest view sets no lights and draws under whatever lighting state the device
            // holds.
            Device.SetTransform(TransformState.View, nestCam.GetViewMatrix());
            Device.SetTransform(TransformState.Projection, nestCam.GetProjectionMatrix());
            Render3D();
        }

        void RenderPreviewView()
        {
            Device.Viewport = GetPreviewViewport();
            // Lights are set before each preview draw, which also applies LightingEnabled and
            // TempDisableLighting.
            SetupLights();
            Device.SetTransform(TransformState.View, previewCam.GetViewMatrix());
            Device.SetTransform(TransformState.Projection, previewCam.GetProjectionMatrix());
            Render3D();
        }

        /// <summary>
        /// The splitter between the two views, when both show.
        /// </summary>
        void RenderOverlay()
        {
            // Drawn only while both halves have width; the outline is the preview viewport's,
            // whose left side is the splitter.
            if (splitPos > 0 && splitPos < ClientSize.Width)
                DrawViewportBorder(GetPreviewViewport());
        }

        public bool DisableGradientBackground
        {
            get
            {
                return disableGradientBackground;
            }
            set {
                disableGradientBackground = value;
            }
        }

        void DrawGradientBackground(SlimDX.Direct3D9.Viewport viewport, int width, int height)
        {
            // Two colours top to bottom, as screen-space triangles; off, the viewport is cleared.
            if (disableGradientBackground)
            {
                ClearViewport(viewport, currentBackColor);
                return;
            }
            int top = colorGradientFrom.ToArgb(), bottom = colorGradientTo.ToArgb();
            // The quad spans width by height from the viewport corner. Top corners take
            // colorGradientFrom, bottom corners colorGradientTo, and the colours are shaded
            // between them.
            float x0 = viewport.X, y0 = viewport.Y, x1 = viewport.X + width, y1 = viewport.Y + height;
            // Two triangles, six vertices, cover the quad.
            DrawColored(PrimitiveType.TriangleList, 2, new[]
            {
                new ColoredVertex(x0, y0, 1, top), new ColoredVertex(x1, y0, 1, top), new ColoredVertex(x0, y1, 1, bottom),
                new ColoredVertex(x1, y0, 1, top), new ColoredVertex(x1, y1, 1, bottom), new ColoredVertex(x0, y1, 1, bottom)
            });
        }

        void DrawViewportBorder(SlimDX.Direct3D9.Viewport viewport)
        {
            int color = Color.Gray.ToArgb();
            // The far edges sit one pixel in so the outline lies inside the viewport; five points
            // close the loop in four strip segments.
            float x0 = viewport.X, y0 = viewport.Y, x1 = viewport.X + viewport.Width - 1, y1 = viewport.Y + viewport.Height - 1;
            DrawColored(PrimitiveType.LineStrip, 4, new[]
            {
                new ColoredVertex(x0, y0, 0, color), new ColoredVertex(x1, y0, 0, color), new ColoredVertex(x1, y1, 0, color),
                new ColoredVertex(x0, y1, 0, color), new ColoredVertex(x0, y0, 0, color)
            });
        }

        void ClearViewport(SlimDX.Direct3D9.Viewport viewport, Color color)
        {
            // Direct3D 9 clears only the current viewport when no rectangles are given, so the
            // viewport is set first; depth resets to 1 and stencil to 0.
            Device.Viewport = viewport;
            Device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, color.ToArgb(), 1, 0);
        }

        void RenderAutoDraw()
        {
            // Geometries draw in list order, so later ones land over earlier ones at equal depth.
            foreach (RenderedGeometry geometry in autoDraw)
                geometry.Render();
        }

        #region "3D Rendring"

        SlimDX.Direct3D9.Viewport fullViewport;

        List<RenderLayer3D> renderLayers;

        public void CreateRenderLayers(int count)
        {
            // Existing layers are disposed first, so count is the total afterwards, not an
            // addition.
            DestroyRenderLayers();
            for (int i = 0; i < count; i++)
                renderLayers.Add(new RenderLayer3D(this));
        }

        public void DestroyRenderLayers()
        {
            foreach (RenderLayer3D layer in renderLayers)
                layer.Dispose();
            renderLayers.Clear();
        }

        public void SetRenderLayer(int index)
        {
            // Later drawing goes into that layer.
            textureRenderingIndex = index;
        }

        public void SetLayerEffect(int index, RenderLayer3D.EffectTypes effectType)
        {
            // The index must fall within the layers made by CreateRenderLayers; List indexing
            // throws otherwise.
            renderLayers[index].EffectType = effectType;
        }

        public RenderLayerEffect GetLayerEffect(int index)
        {
            return renderLayers[index].CompositeEffect;
        }

        private void ApplyRenderLayerEffect()
        {
            // Layers composite in the order they were made.
            foreach (RenderLayer3D layer in renderLayers)
                layer.Composite();
        }

        private void RenderFullscreen()
        {
            // Kept in fullViewport so that ResetRenderTarget can restore the whole-control
            // viewport later.
            fullViewport = new SlimDX.Direct3D9.Viewport { X = 0, Y = 0, Width = ClientSize.Width, Height = ClientSize.Height, MinZ = 0, MaxZ = 1 };
            Device.Viewport = fullViewport;
            ApplyRenderLayerEffect();
        }

        private void ResetRenderTarget()
        {
            Device.Viewport = fullViewport;
        }

        #endregion

        #region "..."

        public Vector3 GetMouseCoordinate()
        {
            // Uses the position of the last mouse event the view handled, not the live cursor.
            BasicPoint p = GetWorldCoordinate(new BasicPoint(lastMouseLocation));
            return new Vector3((float)p.x, (float)p.y, (float)p.z);
        }

        public Vector3 GetWorldCoordinate(float x, float y, float z)
        {
            // z is a depth in the viewport's range, as GetPickLine uses it: MinZ for the near
            // plane, MaxZ for the far one.
            return activeCamera.GetWorldCoordinate(x, y, z);
        }

        /// <summary>
        /// The point of the layout plane (z = 0) under the screen point.
        /// </summary>
        public BasicPoint GetWorldCoordinate(BasicPoint screenCoordinate)
        {
            BasicPoint world;
            new BasicPlane().Intersect(GetPickLine((float)screenCoordinate.x, (float)screenCoordinate.y), out world);
            return world;
        }

        public PointF GetScreenCoordinate(BasicPoint location)
        {
            // The location is read in the current world-matrix frame, the top of the stack, so
            // drawn positions and screen positions agree.
            Vector3 screen = activeCamera.GetScreenCoordinate((float)location.x, (float)location.y, (float)location.z, worldStack.Top);
            return new PointF(screen.X, screen.Y);
        }

        /// <summary>
        /// The line from the eye through the mouse's last position, into the scene.
        /// </summary>
        public BasicInfiniteLine GetPickLine()
        {
            return GetPickLine(lastMouseLocation.X, lastMouseLocation.Y);
        }

        BasicInfiniteLine GetPickLine(float x, float y)
        {
            // Unprojecting the same pixel at the viewport's MinZ and MaxZ gives points on the near
            // and far planes; the line through them is the ray under the pixel.
            Vector3 near = activeCamera.GetWorldCoordinate(x, y, activeCamera.Viewport.MinZ);
            Vector3 far = activeCamera.GetWorldCoordinate(x, y, activeCamera.Viewport.MaxZ);
            return new BasicInfiniteLine(new BasicPoint(near.X, near.Y, near.Z), new BasicPoint(far.X, far.Y, far.Z));
        }

        public float CalculatePixelSize()
        {
            return activeCamera.GetPixelSize();
        }
        #endregion

        #region "Utils"
        public Vector3 GetScreenXAxis()
        {
            // The view matrix's columns hold the camera's axes in world terms; the first column is
            // screen right.
            Matrix view = activeCamera.GetViewMatrix();
            return new Vector3(view.M11, view.M21, view.M31);
        }
        public Vector3 GetScreenYAxis()
        {
            // The second column is screen up.
            Matrix view = activeCamera.GetViewMatrix();
            return new Vector3(view.M12, view.M22, view.M32);
        }
        public BasicVector GetScreenZAxis()
        {
            // The third column is the camera's z axis.
            Matrix view = activeCamera.GetViewMatrix();
            return new BasicVector(view.M13, view.M23, view.M33);
        }

        #endregion

        #region "Graphics"
        public void UnloadTextures()
        {
            // Removing from last to first keeps the indexes still to visit in place; a list never
            // made counts as empty.
            for (int i = (preloadedLargeTextures?.Count ?? 0) - 1; i >= 0; i--)
                UnloadTexture(i);
            // With the list emptied, textured drawing has no texture left to refer to.
            lastPreloadedLargeTexture = null;
        }

        void UnloadTexture(int index)
        {
            preloadedLargeTextures.RemoveAt(index);
        }

        void D3DView_Paint(object sender, PaintEventArgs e)
        {
            // Without a device, GDI+ fills the background, so the control still paints before the
            // engine starts.
            if (initialized)
                Render();
            else
                e.Graphics.Clear(CurrentBackgroundColor);
        }

        /// <summary>
        /// Keeps the splitter at ViewTargetPercent of the width and each camera's shape that of its
        /// viewport.
        /// </summary>
        void D3DView_Resize(object sender, EventArgs e)
        {
            // The cast truncates: 1000 pixels wide at 0.6 puts the splitter at 600, giving a nest
            // view 600 wide and a preview 400 wide.
            splitPos = (int)(ClientSize.Width * ViewTargetPercent);
            foreach (Camera c in new[] { nestCam, previewCam })
            {
                // Each camera takes its own half's viewport and size, so aspect and pixel size
                // follow the split.
                c.Viewport = c == nestCam ? GetNestViewport() : GetPreviewViewport();
                c.Width = Math.Max(1, c.Viewport.Width);
                c.Height = Math.Max(1, c.Viewport.Height);
            }
            Invalidate();
        }

        void UpdateCursor()
        {
            switch (currentMouseMessage)
            {
                // A custom cursor when one was set, else a system cursor.
                case MouseMessageMode.DoPan: Cursor = CorsPan ?? Cursors.SizeAll; break;
                case MouseMessageMode.DoRotate: Cursor = CorsRot ?? Cursors.Hand; break;
                case MouseMessageMode.DoZoom: Cursor = CorsZoomin ?? Cursors.SizeNS; break;
                case MouseMessageMode.DoMoveSplitter: Cursor = Cursors.VSplit; break;
                default: Cursor = Cursors.Default; break;
            }
        }

        bool mouseLeftDown;
        bool mouseRightDown;
        bool mouseMiddleDown;
        bool inDrag;

        public bool MouseLeftDown => mouseLeftDown;

        public bool MouseRightDown => mouseRightDown;

        public bool MouseMiddleDown => mouseMiddleDown;

        public bool InPanning => currentMouseMessage == MouseMessageMode.DoPan;

        public bool InRotating => currentMouseMessage == MouseMessageMode.DoRotate;

        public bool InMode => currentMouseMessage != MouseMessageMode.Null;

        public bool InDrag => inDrag;

        public bool AnyMouseDown => mouseLeftDown || mouseRightDown || mouseMiddleDown;

        #endregion

        #region Events
        /// <summary>
        /// Where the last press happened; drag zoom centres on it, and the drag test and window
        /// selection measure from it.
        /// </summary>
        Point mouseDownLocation;
        /// <summary>
        /// The last mouse position the view handled; picking, GetMouseCoordinate and the drag test
        /// read it.
        /// </summary>
        Point lastMouseLocation;

        OnMouseMovedHandler onMouseMoved;

        /// <summary>
        /// Mode of the current drag, set on press and reset to Null on release; the cursor and the
        /// In properties read it.
        /// </summary>
        MouseMessageMode currentMouseMessage;

        BoundingBox windowSelectBox;

        /*
        Generic User Mouse Events OnMouseDown OnMouseDown OnMousePick
        */
        public event OnMouseMovedHandler OnMouseMoved
        {
            add {
                onMouseMoved += value;
            }
            remove {
                onMouseMoved -= value;
            }
        }

        OnMousePickHandler onMousePick;

        public event OnMousePickHandler OnMousePick
        {
            add { onMousePick += value; }
            remove { onMousePick -= value; }
        }

        void D3DView_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDownInSplitter)
            {
                // Clamped to the client width, then kept as a fraction so later resizes keep the
                // proportion: x 300 in a 1000-wide control gives 0.3.
                splitPos = Math.Max(0, Math.Min(ClientSize.Width, e.X));
                ViewTargetPercent = ClientSize.Width > 0 ? splitPos / (float)ClientSize.Width : 1;
                // The resize handler moves both viewports and cameras to the new split and
                // repaints.
                D3DView_Resize(this, EventArgs.Empty);
                return;
            }
            // A move with a button down, away from the press, marks a drag. MouseDownDelta reads
            // lastMouseLocation, which this handler updates only later, so it measures up to the
            // previous event.
            if (AnyMouseDown && !MouseDownDelta().IsEmpty)
                inDrag = true;
            // Pan, rotate and zoom take the move over and return, so the moved and pick-vector
            // events fire only with no mode or PassToParent.
            if (currentMouseMessage != MouseMessageMode.Null && currentMouseMessage != MouseMessageMode.PassToParent)
            {
                HandleMouseMessage(e);
                return;
            }
            lastMouseLocation = e.Location;
            onMouseMoved?.Invoke(this, e);
            RaisePickVectorChanged();
        }

        /// <summary>
        /// Which side of the splitter (a few pixels either way) the point is on; None away from it.
        /// </summary>
        HitZone GetHitZone(Point location)
        {
            // No hit while the splitter sits at either edge, that is while only one view shows;
            // otherwise anything within 3 pixels hits.
            if (splitPos <= 0 || splitPos >= ClientSize.Width || Math.Abs(location.X - splitPos) > 3)
                return HitZone.None;
            // With the splitter at 600, x of 597 to 599 is Left and x of 600 to 603 is Right.
            return location.X < splitPos ? HitZone.Left : HitZone.Right;
        }

        /// <summary>
        /// A screen vector (pixels, y down) as the world vector it stands for in the preview view.
        /// </summary>
        public BasicVector GetPreviewOffsetVector(BasicVector vector)
        {
            Matrix view = previewCam.GetViewMatrix();
            float size = previewCam.GetPixelSize();
            // The camera's right and up axes, read from the view matrix columns.
            BasicVector x = new BasicVector(view.M11, view.M21, view.M31);
            BasicVector y = new BasicVector(view.M12, view.M22, view.M32);
            // Screen y grows downward, so the up axis is subtracted: (10, 5) pixels at 0.2 units a
            // pixel gives 2 units right and 1 unit down.
            return (x * vector.x - y * vector.y) * size;
        }

        /// <summary>
        /// The direction of the pick line through the point.
        /// </summary>
        BasicVector GetPickVector(Point location)
        {
            return GetPickLine(location.X, location.Y).Direction;
        }

        /// <summary>
        /// Each wheel notch zooms by a tenth about the point under the cursor; forward zooms in
        /// unless MouseZoomPlusForward turns it round.
        /// </summary>
        void D3DView_MouseWheel(object sender, MouseEventArgs e)
        {
            // A wheel notch is 120; one notch forward gives 0.9^1 = 0.9, and two back give 0.9^-2,
            // about 1.235. The zoom centres on the cursor.
            mouseWheelDelta = reverseWheelDelta ? -e.Delta : e.Delta;
            activeCamera.ZoomOnScreenPoint((float)Math.Pow(0.9, mouseWheelDelta / 120.0), e.X, e.Y);
            RaiseCameraModified();
        }

        PickVectorChangedHandler pickVectorChanged;

        /*
        Modified Mouse Events OnPickVectorChanged

        */
        public event PickVectorChangedHandler OnPickVectorChanged
        {
            add {
                pickVectorChanged += value;
            }
            remove {
                pickVectorChanged -= value;
            }
        }

        void RaisePickVectorChanged()
        {
            pickVectorChanged?.Invoke(this, EventArgs.Empty);
        }

        PropertyChangedHandler propertyChanged;

        public event PropertyChangedHandler OnPropertyChanged
        {
            add {
                propertyChanged += value;
            }
            remove {
                propertyChanged -= value;
            }
        }

        void RaisePropertyChanged(string propertyName)
        {
            propertyChanged?.Invoke(this, propertyName);
        }

        /// <summary>
        /// Moves camera and target so that the layout point under the last mouse position follows the
        /// mouse.
        /// </summary>
        bool HandlePan(ref Point location, MouseEventArgs e)
        {
            // Both points lie on the layout plane under the old and new cursor positions.
            BasicPoint from = GetWorldCoordinate(new BasicPoint(location));
            BasicPoint to = GetWorldCoordinate(new BasicPoint(e.Location));
            // A null point leaves the camera and location as they are and reports no change.
            if (from == null || to == null)
                return false;
            // Moving camera and target by from − to brings the old point back under the cursor:
            // from (10,0,0) and to (12,0,0) move both by (-2,0,0).
            activeCamera.MoveCameraAndTarget((float)(from.x - to.x), (float)(from.y - to.y), (float)(from.z - to.z));
            // HandleMouseMessage stores this as lastMouseLocation, so the next move measures from
            // here.
            location = e.Location;
            return true;
        }

        /// <summary>
        /// Turns the camera about the rotation point by the mouse's move from location, half a degree a
        /// pixel.
        /// </summary>
        bool HandleRotate(ref BasicVector pickVector, ref Point location)
        {
            float sign = reverseRotation ? -1 : 1;
            // The caller has already put the new position in lastMouseLocation while location
            // still holds the old one, so the difference is this move: 10 pixels right turns 5°,
            // about 0.087 radians.
            float h = Camera.DegreeToRadian((lastMouseLocation.X - location.X) * 0.5f) * sign;
            float v = Camera.DegreeToRadian((lastMouseLocation.Y - location.Y) * 0.5f) * sign;
            // The rotation centre is the preview rotate point, else the bounding sphere centre,
            // else the camera's target.
            activeCamera.RotateAroundPoint(h, v, previewRotatePosition ?? boundingSphereCenter ?? new BasicPoint(activeCamera.TargetX, activeCamera.TargetY, activeCamera.TargetZ));
            // The new position is handed back so the caller keeps it for the next move.
            location = lastMouseLocation;
            pickVector = GetPickVector(location);
            return true;
        }

        CameraModifiedHandler cameraModified;

        public event CameraModifiedHandler OnCameraModified
        {
            add {
                cameraModified += value;
            }
            remove {
                cameraModified -= value;
            }
        }

        void RaiseCameraModified()
        {
            cameraModified?.Invoke(this, EventArgs.Empty);
            // Every camera change repaints after the listeners run.
            Invalidate();
        }

        /// <summary>
        /// Dragging up zooms in about the point where the drag began, one percent a pixel.
        /// </summary>
        bool HandleZoom(MouseEventArgs e, ref BasicVector pickVector, ref Point location)
        {
            // The factor compounds move by move: 10 pixels down gives 1.01^10, about 1.105, and 10
            // up about 0.905; the zoom stays centred where the button went down.
            activeCamera.ZoomOnScreenPoint((float)Math.Pow(1.01, e.Y - location.Y), mouseDownLocation.X, mouseDownLocation.Y);
            location = e.Location;
            pickVector = GetPickVector(mouseDownLocation);
            return true;
        }

        void HandleMouseMessage(MouseEventArgs e)
        {
            // A move arriving while one is being handled is dropped, so camera updates never nest.
            if (inMouseMessage)
                return;
            inMouseMessage = true;
            BasicVector pickVector = null;
            // Starts from the last position; each handler hands back in location the position to
            // store.
            Point location = lastMouseLocation;
            bool changed = false;
            switch (currentMouseMessage)
            {
                case MouseMessageMode.DoPan:
                    changed = HandlePan(ref location, e);
                    break;
                case MouseMessageMode.DoRotate:
                    // Rotate reads the new position from lastMouseLocation, so it is stored before
                    // the call.
                    lastMouseLocation = e.Location;
                    changed = HandleRotate(ref pickVector, ref location);
                    break;
                case MouseMessageMode.DoZoom:
                    changed = HandleZoom(e, ref pickVector, ref location);
                    break;
            }
            // The next move measures from here.
            lastMouseLocation = location;
            if (changed)
                RaiseCameraModified();
            inMouseMessage = false;
        }

        /// <summary>
        /// A press on the splitter moves it; otherwise the press makes its half of the view the active
        /// one, and the middle button pans (rotates with Ctrl), the right one rotates the preview,
        /// or the mode set in MouseMessages applies to the left button.
        /// </summary>
        void D3DView_MouseDown(object sender, MouseEventArgs e)
        {
            // Taking focus lets key commands reach the view after a click.
            Focus();
            mouseDownLocation = e.Location;
            lastMouseLocation = e.Location;
            LastButtonDown = e.Button;
            inDrag = false;
            // Buttons are OR-ed in, so a second button keeps the first recorded until that
            // button's own MouseUp.
            mouseLeftDown |= e.Button == MouseButtons.Left;
            mouseRightDown |= e.Button == MouseButtons.Right;
            mouseMiddleDown |= e.Button == MouseButtons.Middle;
            // A press on the splitter only starts moving it: no view is activated and
            // MouseButtonDown is not raised.
            if (GetHitZone(e.Location) != HitZone.None)
            {
                mouseDownInSplitter = true;
                currentMouseMessage = MouseMessageMode.DoMoveSplitter;
                UpdateCursor();
                return;
            }
            // With the splitter at 600, a press at x 599 makes the nest camera active and one at
            // 600 the preview camera.
            SetActiveView(e.X < splitPos ? CamView.NestView : CamView.PreviewView);
            controlLeftPressed = (ModifierKeys & Keys.Control) != 0;
            // Only these cases set a mode; a right press on the nest view sets none.
            if (e.Button == MouseButtons.Middle)
                currentMouseMessage = controlLeftPressed ? MouseMessageMode.DoRotate : MouseMessageMode.DoPan;
            else if (e.Button == MouseButtons.Right && IsCameraPreview())
                currentMouseMessage = MouseMessageMode.DoRotate;
            else if (e.Button == MouseButtons.Left)
                currentMouseMessage = MouseMessages;
            UpdateCursor();
            mouseButtonDown?.Invoke(this, e);
        }

        #endregion

        MouseButtons lastButtonDown;

        MouseMessageMode pendingMouseMessage;

        public Size MouseDownDelta()
        {
            // Movement in pixels from the press to lastMouseLocation; empty when back at the
            // start.
            return new Size(lastMouseLocation.X - mouseDownLocation.X, lastMouseLocation.Y - mouseDownLocation.Y);
        }

        public MouseButtons LastButtonDown { get; private set; }

        /// <summary>
        /// Ends the drag; a left click that did not drag and was in no mode is a pick, a left drag
        /// in no mode selects with a window.
        /// </summary>
        void D3DView_MouseUp(object sender, MouseEventArgs e)
        {
            // The mode is captured before the reset below, so the click tests see what the drag
            // was.
            MouseMessageMode mode = currentMouseMessage;
            mouseLeftDown &= e.Button != MouseButtons.Left;
            mouseRightDown &= e.Button != MouseButtons.Right;
            mouseMiddleDown &= e.Button != MouseButtons.Middle;
            mouseDownInSplitter = false;
            currentMouseMessage = MouseMessageMode.Null;
            UpdateCursor();
            lastMouseLocation = e.Location;
            // Only a left release in no mode picks or selects; releases that end a pan, rotate,
            // zoom or splitter move do neither.
            if (e.Button == MouseButtons.Left && (mode == MouseMessageMode.Null || mode == MouseMessageMode.PassToParent))
            {
                // A release with no drag is a pick. Otherwise the window is the rectangle between
                // press and release with its corners ordered, so any drag direction works: press
                // (100,80) and release (40,120) give left 40, top 80, right 100, bottom 120.
                if (!inDrag)
                    onMousePick?.Invoke(this, e);
                else
                    windowSelect?.Invoke(this, Rectangle.FromLTRB(Math.Min(mouseDownLocation.X, e.X), Math.Min(mouseDownLocation.Y, e.Y), Math.Max(mouseDownLocation.X, e.X), Math.Max(mouseDownLocation.Y, e.Y)));
            }
            // The drag flag clears here as well as on the next press.
            inDrag = false;
            mouseButtonUp?.Invoke(this, e);
        }

        void D3DView_MouseEnter(object sender, EventArgs e)
        {
            mouseEnterD3D?.Invoke(this, e);
        }

        void D3DView_MouseLeave(object sender, EventArgs e)
        {
            mouseLeaveD3D?.Invoke(this, e);
        }

        void D3DView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mouseDoubleClicked?.Invoke(this, e);
        }

        void D3DView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The view's keys are commands, taken on KeyDown (KeyCommand); typed characters are not.
        }

        void D3DView_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key goes through KeyCommand; keys it does not know do nothing.
            KeyCommand(e.KeyCode);
        }

        void D3DView_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing Ctrl clears the flag set at the last press.
            if (e.KeyCode == Keys.ControlKey)
                controlLeftPressed = false;
        }

        /*
        KEY COMMAND !!!
        */
        /// <summary>
        /// The arrow keys pan by a tenth of the view, plus and minus zoom about the centre.
        /// </summary>
        public void KeyCommand(Keys code)
        {
            // The active camera's viewport sets the pan step, so the step follows the half last
            // pressed.
            SlimDX.Direct3D9.Viewport v = activeCamera.Viewport;
            KeyCommand(code, v.Width, v.Height, ForcePan, scale =>
            {
                // Zooms by scale alone, with no screen point, unlike the wheel.
                activeCamera.Zoom(scale);
                RaiseCameraModified();
            });
        }

        /// <summary>
        /// The key rule of both views for a view of width by height pixels: the arrow keys pan by
        /// a tenth of the view, plus and minus zoom by 0.9 and its inverse.
        /// </summary>
        public static void KeyCommand(Keys code, int width, int height, Action<Point> pan, Action<float> zoom)
        {
            switch (code)
            {
                // Integer division: an 800 by 600 view pans 80 pixels sideways or 60 up or down.
                case Keys.Left: pan(new Point(-width / 10, 0)); break;
                case Keys.Right: pan(new Point(width / 10, 0)); break;
                case Keys.Up: pan(new Point(0, -height / 10)); break;
                case Keys.Down: pan(new Point(0, height / 10)); break;
                case Keys.Add:
                case Keys.Oemplus:
                    // Plus gives 0.9, the factor of one forward wheel notch; minus gives 1/0.9,
                    // about 1.111, which undoes it.
                    zoom(0.9f);
                    break;
                case Keys.Subtract:
                case Keys.OemMinus:
                    zoom(1 / 0.9f);
                    break;
            }
        }

        /// <summary>
        /// Moves the view over the layout by p pixels.
        /// </summary>
        public void ForcePan(Point p)
        {
            SlimDX.Direct3D9.Viewport v = activeCamera.Viewport;
            // The pan runs as a mouse move from the viewport centre to centre − p, so the camera
            // moves by the world distance from the point under centre − p to the point under the
            // centre.
            Point center = new Point(v.X + v.Width / 2, v.Y + v.Height / 2);
            // If either point misses the plane, HandlePan moves nothing; the camera event is
            // raised either way.
            HandlePan(ref center, new MouseEventArgs(MouseButtons.None, 0, center.X - p.X, center.Y - p.Y, 0));
            RaiseCameraModified();
        }

        /*
        Windows Messages
        */
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern short GetKeyState(int p0);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern bool ValidateRect(IntPtr h, ref RECT r);

        RECT GetValidateRect()
        {
            // The whole client area in window coordinates.
            return new RECT { left = 0, top = 0, right = ClientSize.Width, bottom = ClientSize.Height };
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
        }

        void OnPaintMessage()
        {
            if (initialized)
                Render();
        }

        bool In3DExportVariable = false;

        public bool In3DExport
        {
            get {
                return In3DExportVariable;
            }
            set {
                In3DExportVariable = value;
            }
        }

        public string Export3DTextureLocation { get; private set; }

        // show pick ray
        bool PickRayVisible { get; }

        #region "Preview Snapshot"

        public bool PreservceBackgroundColorForSnapshot
        {
            get {
                return preserveBackgroundColorInSnapshot;
            }
            set {
                preserveBackgroundColorInSnapshot = value;
            }
        }

        int snapshotQuality;
        public int SnapshotQuality { get { return snapshotQuality; } }

        public Bitmap GetPreviewSnapshot(SnapshotProgress progress, int quality)
        {
            // Preview snapshots draw with lights on the preview background.
            return GetSnapshot(previewCam, GetPreviewViewport(), previewBackColor, true, progress, quality);
        }

        /// <summary>
        /// A view drawn at quality times its viewport's size (1 or less: its own size), as quality by
        /// quality tiles: each tile is drawn through the camera's tile into a render target of the
        /// viewport's size and copied into its place, reporting the percent done after each. The
        /// background is the view's colour where PreservceBackgroundColorForSnapshot says so, else
        /// white (paper). Without a device there is no snapshot (null).
        /// </summary>
        Bitmap GetSnapshot(Camera camera, SlimDX.Direct3D9.Viewport viewport, Color backColor, bool lights, SnapshotProgress progress, int quality)
        {
            if (!initialized || Device == null || viewport.Width <= 0 || viewport.Height <= 0)
                return null;
            // A quality below 1 counts as 1; the value used is kept for SnapshotQuality.
            int splits = Math.Max(1, quality);
            snapshotQuality = splits;
            theSnapshotProgress = progress;
            // Tiles render into a texture of the viewport's size, so the tile viewport starts at
            // 0,0 rather than at the view's place on the control.
            SlimDX.Direct3D9.Viewport tileViewport = new SlimDX.Direct3D9.Viewport { X = 0, Y = 0, Width = viewport.Width, Height = viewport.Height, MinZ = 0, MaxZ = 1 };
            Color back = preserveBackgroundColorInSnapshot ? backColor : Color.White;
            // Example: a 400 by 300 viewport at quality 2 makes an 800 by 600 bitmap of four
            // tiles.
            Bitmap snapshot = new Bitmap(viewport.Width * splits, viewport.Height * splits);
            using (Texture texture = new Texture(Device, viewport.Width, viewport.Height, 1, Usage.RenderTarget, Format.A8R8G8B8, Pool.Default))
            using (Surface surface = texture.GetSurfaceLevel(0))
            using (Graphics graphics = Graphics.FromImage(snapshot))
            {
                // The window's render target is kept so it can be restored once all tiles are
                // drawn.
                Surface target = Device.GetRenderTarget(0);
                Device.SetRenderTarget(0, surface);
                for (int y = 0; y < splits; y++)
                    for (int x = 0; x < splits; x++)
                    {
                        Camera tile = camera.GetTile(x, y, splits);
                        // Each tile is its own scene, ended before its surface is copied out.
                        Device.BeginScene();
                        ClearViewport(tileViewport, back);
                        // Lights only when asked: the preview snapshot asks, the nest one does
                        // not.
                        if (lights)
                            SetupLights();
                        Device.SetTransform(TransformState.View, tile.GetViewMatrix());
                        Device.SetTransform(TransformState.Projection, tile.GetProjectionMatrix());
                        Render3D();
                        Device.EndScene();
                        // Tile (x, y) lands x viewport widths across and y viewport heights down.
                        CopySurface(surface, graphics, x * viewport.Width, y * viewport.Height, viewport.Width, viewport.Height);
                        // Integer percent: at quality 3 the reports run 11, 22, 33, 44, 55, 66,
                        // 77, 88 and 100, and the last tile always reports 100.
                        theSnapshotProgress?.Invoke((uint)(100 * (y * splits + x + 1) / (splits * splits)));
                    }
                // The window draws into its own target again after the snapshot.
                Device.SetRenderTarget(0, target);
            }
            return snapshot;
        }

        /// <summary>
        /// Copies a width by height surface to (x, y) of the graphics through the surface's DC.
        /// </summary>
        static void CopySurface(Surface surface, Graphics graphics, int x, int y, int width, int height)
        {
            // Both device contexts are held only for the copy and are released in the finally, the
            // graphics one first.
            IntPtr source = surface.GetDC();
            IntPtr destination = graphics.GetHdc();
            try
            {
                // SRCCOPY copies the source pixels unchanged.
                BitBlt(destination, x, y, width, height, source, 0, 0, SRCCOPY);
            }
            finally
            {
                graphics.ReleaseHdc(destination);
                surface.ReleaseDC(source);
            }
        }

        const int SRCCOPY = 0x00CC0020;

        [DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSource, int xSource, int ySource, int rop);

        public string Get3DGLB()
        {
            return default(string);
        }

        #endregion

        #region "Nest Snapshot"

        int lastBunchShapesCount;

        public Bitmap GetNestSnapshot(SnapshotProgress progress, int quality)
        {
            // The nest snapshot uses the view's current background colour and sets no lights.
            return GetSnapshot(nestCam, GetNestViewport(), currentBackColor, false, progress, quality);
        }

        #endregion

        public void SetColor(Color c)
        {
            solidColor = c;
        }

        void SetSampleNumber(int msaaSamples)
        {
            // GetPresentParams reads this, so the count applies to the next device made.
            this.msaaSamples = msaaSamples;
        }

        string linearCode(string code)
        {
            return default(string);
        }

        byte[] LoadEffect(string filename)
        {
            // A compiled effect kept beside the program.
            return System.IO.File.ReadAllBytes(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filename));
        }

        void SetBackAsIE(int state, bool force = false)
        {
        }

        public void StartRender()
        {
            // With no device, no scene begins.
            Device?.BeginScene();
        }

        public void StopRender()
        {
            if (Device == null)
                return;
            Device.EndScene();
            Device.Present();
        }

        public void ForceInvalidate()
        {
            Invalidate();
        }

        public bool Render(BasicPoint location, BasicVector v)
        {
            // The vector is drawn as the line from location to location + v.
            return Render(new BasicLine(location, location + v));
        }

        /// <summary>
        /// Draws the vertices in the current colour under the current world matrix; false without a
        /// device.
        /// </summary>
        bool DrawColored(PrimitiveType type, int count, ColoredVertex[] vertices)
        {
            // With builds nested, only the innermost (last begun) collects.
            if (makeDrawList != null && makeDrawList.Count > 0)
            {
                // Between BeginBuildRenderedGeometry and EndBuildRenderedGeometry the primitives go
                // into the geometry being built instead of onto the device.
                CollectColored(makeDrawList[makeDrawList.Count - 1], type, count, vertices);
                return true;
            }
            // A zero count draws nothing and reports false, as does a missing device.
            if (Device == null || count == 0)
                return false;
            Device.VertexFormat = ColoredVertex.Format;
            // Each draw loads the world transform from the stack top, so pushes and pops apply
            // even when the device's transform was changed elsewhere.
            Device.SetTransform(TransformState.World, worldStack.Top);
            Device.DrawUserPrimitives(type, count, vertices);
            return true;
        }

        static void CollectColored(RenderedGeometry geometry, PrimitiveType type, int count, ColoredVertex[] vertices)
        {
            // count is in primitives: a line list uses two vertices each, a line strip count + 1
            // shared vertices, a triangle list three each; each primitive takes the colour of its
            // first vertex.
            for (int i = 0; i < count; i++)
            {
                switch (type)
                {
                    case PrimitiveType.LineList:
                        geometry.AddLine(new BasicLine(Point(vertices[2 * i]), Point(vertices[2 * i + 1])), Color.FromArgb(vertices[2 * i].Color));
                        break;
                    case PrimitiveType.LineStrip:
                        geometry.AddLine(new BasicLine(Point(vertices[i]), Point(vertices[i + 1])), Color.FromArgb(vertices[i].Color));
                        break;
                    case PrimitiveType.TriangleList:
                        geometry.AddTriangle(new BasicTriangle(Point(vertices[3 * i]), Point(vertices[3 * i + 1]), Point(vertices[3 * i + 2])), Color.FromArgb(vertices[3 * i].Color));
                        break;
                }
            }
        }

        static BasicPoint Point(ColoredVertex v)
        {
            return new BasicPoint(v.X, v.Y, v.Z);
        }

        ColoredVertex Vertex(BasicPoint p, Color color)
        {
            return new ColoredVertex((float)p.x, (float)p.y, (float)p.z, color.ToArgb());
        }

        public bool Render(BasicLine l)
        {
            // One line in the solid colour.
            return DrawColored(PrimitiveType.LineList, 1, new[] { Vertex(l.Start, solidColor), Vertex(l.End, solidColor) });
        }

        public bool Render(BasicArc a)
        {
            return RenderGeometry(a);
        }

        public bool Render(List<BasicPoint> polygon)
        {
            // Fewer than two points draw nothing; the side from the last point back to the first
            // is included, so three points make three sides.
            if (polygon.Count < 2)
                return false;
            List<BasicLine> sides = new List<BasicLine>();
            for (int i = 0; i < polygon.Count; i++)
                sides.Add(new BasicLine(polygon[i], polygon[(i + 1) % polygon.Count]));
            return Render(sides);
        }

        public bool Render(List<BasicLine> lineList)
        {
            // Two vertices per line, all in the solid colour.
            ColoredVertex[] vertices = new ColoredVertex[lineList.Count * 2];
            for (int i = 0; i < lineList.Count; i++)
            {
                vertices[2 * i] = Vertex(lineList[i].Start, solidColor);
                vertices[2 * i + 1] = Vertex(lineList[i].End, solidColor);
            }
            return DrawColored(PrimitiveType.LineList, lineList.Count, vertices);
        }

        public float DrawThickness
        {
            get
            {
                return drawThickness;
            }
            set {
                drawThickness = value;
            }
        }

        bool RenderGeometry(IBasicGeometry geometry)
        {
            // Drawn as a polyline through 32 steps of its parameter.
            ColoredVertex[] vertices = new ColoredVertex[33];
            // 33 points at t = 0, 1/32, …, 1 make 32 strip segments, both ends included.
            for (int i = 0; i <= 32; i++)
                vertices[i] = Vertex(geometry.ParametricPoint(new GarviZo.Unit.TParameter(i / 32.0)), solidColor);
            return DrawColored(PrimitiveType.LineStrip, 32, vertices);
        }

        public bool Render(IBasicGeometry e)
        {
            // Lines draw directly; any other geometry is sampled along its parameter.
            return e is BasicLine line ? Render(line) : RenderGeometry(e);
        }

        SharpGLTF.Scenes.SceneBuilder builder;

        List<List<SharpGLTF.Materials.MaterialBuilder>> matList;

        string graphicCardInformations;

        bool fInformations;
        string fInformationsString = "";

        bool isHring;

        Bitmap lastHring;

        SnapshotProgress theSnapshotProgress;

        int fSolo;

        Color solidColor;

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

        Dictionary<System.Drawing.Font, SlimDX.Direct3D9.Font> fontsOfDevice;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix WorldMatrix
        {
            get
            {
                return GetCurrentWorldMatrix();
            }
            set {
                // The setter stores the transpose and the getter transposes back, so reading
                // returns what was written.
                worldStack.LoadMatrix(GetSlimDXMatrix(ref value));
                UpdateDeviceWorldMatrix(worldStack.Top);
            }
        }

        /// <summary>
        /// Push copies the top, so the device's world matrix needs no update until a change or a
        /// pop.
        /// </summary>
        public void PushWorldMatrix() { worldStack.Push(); }

        public void PopWorldMatrix()
        {
            worldStack.Pop();
            // After a pop the device takes the restored top.
            UpdateDeviceWorldMatrix(worldStack.Top);
        }

        BasicMatrix GetCurrentWorldMatrix()
        {
            Matrix top = worldStack.Top;
            BasicMatrix m = new BasicMatrix();
            // Element (r, c) takes the stack's (c, r): the stack's row-vector matrix turned back
            // into column form.
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[r, c] = top[c, r];
            return m;
        }

        /// <summary>
        /// A BasicMatrix (column vectors) as a SlimDX matrix (row vectors): its transpose.
        /// </summary>
        public static SlimDX.Matrix GetSlimDXMatrix(ref BasicMatrix m)
        {
            SlimDX.Matrix result = new SlimDX.Matrix();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    result[r, c] = (float)m[c, r];
            return result;
        }

        WorldMatrixChangedHandler worldMatrixChanged;

        public event WorldMatrixChangedHandler OnWorldMatrixChanged
        {
            add { worldMatrixChanged += value; }
            remove { worldMatrixChanged -= value; }
        }

        void UpdateDeviceWorldMatrix(Matrix m)
        {
            // The event fires even without a device.
            Device?.SetTransform(TransformState.World, m);
            worldMatrixChanged?.Invoke(this, EventArgs.Empty);
        }

        public void MultWorldMatrix(BasicMatrix m)
        {
            MultWorldMatrix(ref m);
        }

        public void MultWorldMatrix(ref BasicMatrix m)
        {
            // MultiplyMatrixLocal puts m before the current top, so m acts in the current local
            // frame.
            worldStack.MultiplyMatrixLocal(GetSlimDXMatrix(ref m));
            UpdateDeviceWorldMatrix(worldStack.Top);
        }

        /// <summary>
        /// The large texture built for the handle becomes the one textured triangles are drawn in,
        /// from its first tile on.
        /// </summary>
        public void LoadTexture(TextureHandle handle)
        {
            // Matched against each preloaded texture's handle; a null handle, or one not
            // preloaded, changes nothing.
            LargeTexture texture = preloadedLargeTextures?.Find(t => t.PreloadedTexture == handle);
            if (handle == null || texture == null)
                return;
            lastPreloadedLargeTexture = texture;
            // Tile 0 is bound at once.
            SetSubtexture(0);
        }

        List<RenderedGeometry> makeDrawList;

        public void PreloadLargeTexture(LargeTexture texture)
        {
            // The texture is kept until UnloadTextures; preloading it again only makes it the last.
            if (preloadedLargeTextures == null)
                preloadedLargeTextures = new List<LargeTexture>();
            // A texture already listed keeps its place, so its handle's ID still names it.
            if (!preloadedLargeTextures.Contains(texture))
                preloadedLargeTextures.Add(texture);
            lastPreloadedLargeTexture = texture;
        }

        /// <summary>
        /// The bitmap as a large texture on the device, preloaded, with texelSize world units a
        /// pixel; the handle's ID is its place among the preloaded textures. Without a device the
        /// handle has no texture (ID -1).
        /// </summary>
        public TextureHandle BuildTexture(Imaging.EditableBitmap texture, float texelSize)
        {
            if (Device == null)
                return new TextureHandle(-1, texture.Width, texture.Height, texelSize);
            LargeTexture large = new LargeTexture(Device);
            large.Load(texture, texelSize);
            PreloadLargeTexture(large);
            // New textures go to the end, so with two already preloaded the new one gets ID 2.
            large.PreloadedTexture = new TextureHandle(preloadedLargeTextures.IndexOf(large), texture.Width, texture.Height, texelSize);
            return large.PreloadedTexture;
        }

        public bool Render(TexturedTriangle t)
        {
            return Render(new List<TexturedTriangle> { t });
        }

        public void Render(BoundingBox boundingBox)
        {
            // The four corners in order, closed back to min by the polygon overload.
            Render(new List<BasicPoint> { boundingBox.min, new BasicPoint(boundingBox.max.x, boundingBox.min.y), boundingBox.max, new BasicPoint(boundingBox.min.x, boundingBox.max.y) });
        }

        public bool Render(List<TexturedTriangle> t)
        {
            // The triangles in the texture set last, under the current world matrix; false without
            // a device.
            TexturedVertex[] vertices = new TexturedVertex[t.Count * 3];
            for (int i = 0; i < t.Count; i++)
            {
                vertices[3 * i] = TexturedVertexOf(t[i].p0);
                vertices[3 * i + 1] = TexturedVertexOf(t[i].p1);
                vertices[3 * i + 2] = TexturedVertexOf(t[i].p2);
            }
            // Without a device, or with no triangles, nothing is drawn and the result is false.
            if (Device == null || t.Count == 0)
                return false;
            // Texture coordinates come from each point's u and v; the texture is whatever
            // SetSubtexture bound last.
            Device.VertexFormat = TexturedVertex.Format;
            Device.SetTransform(TransformState.World, worldStack.Top);
            Device.DrawUserPrimitives(PrimitiveType.TriangleList, t.Count, vertices);
            return true;
        }

        static TexturedVertex TexturedVertexOf(TexturedPoint p)
        {
            return new TexturedVertex((float)p.p.x, (float)p.p.y, (float)p.p.z, (float)p.u, (float)p.v);
        }

        int textureRenderingIndex;

        public void SetSubtexture(int textureIndex)
        {
            // Later textured triangles take that tile of the large texture preloaded last.
            textureRenderingIndex = textureIndex;
            // With no large texture preloaded, null is bound.
            Device?.SetTexture(0, lastPreloadedLargeTexture?.GetTexture(textureIndex));
        }


        void RenderSubTexturedTriangles(BoundingBox bounds, bool clip)
        {
        }

        public bool Render(int textureIndex, TexturedTriangle t)
        {
            // Binding comes first so the triangle takes that tile.
            SetSubtexture(textureIndex);
            return Render(t);
        }

        public bool Render(List<BasicTriangle> triangles)
        {
            ColoredVertex[] vertices = new ColoredVertex[triangles.Count * 3];
            for (int i = 0; i < triangles.Count; i++)
            {
                vertices[3 * i] = Vertex(triangles[i].p0, solidColor);
                vertices[3 * i + 1] = Vertex(triangles[i].p1, solidColor);
                vertices[3 * i + 2] = Vertex(triangles[i].p2, solidColor);
            }
            return DrawColored(PrimitiveType.TriangleList, triangles.Count, vertices);
        }

        System.Numerics.Matrix4x4 GetExportWorldMatrix()
        {
            // The current world matrix for the 3D export, flipped about the y axis as the export
            // wants it.
            Matrix m = worldStack.Top;
            // Both types keep row vectors with translation in the fourth row, so the elements copy
            // across in place.
            System.Numerics.Matrix4x4 world = new System.Numerics.Matrix4x4(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24, m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44);
            // The scale on the right negates y after the world transform.
            return world * System.Numerics.Matrix4x4.CreateScale(1, -1, 1);
        }

        public bool Render(BasicTriangle t, System.Drawing.Color? p0 = null, System.Drawing.Color? p1 = null, System.Drawing.Color? p2 = null)
        {
            // Any corner colour not given falls back to the solid colour.
            return DrawColored(PrimitiveType.TriangleList, 1, new[] { Vertex(t.p0, p0 ?? solidColor), Vertex(t.p1, p1 ?? solidColor), Vertex(t.p2, p2 ?? solidColor) });
        }

        public bool Render(List<ColoredTriangle> triangles)
        {
            ColoredVertex[] vertices = new ColoredVertex[triangles.Count * 3];
            for (int i = 0; i < triangles.Count; i++)
            {
                // Each corner keeps its own colour when drawn directly.
                vertices[3 * i] = Vertex(triangles[i].p0.p, triangles[i].p0.c);
                vertices[3 * i + 1] = Vertex(triangles[i].p1.p, triangles[i].p1.c);
                vertices[3 * i + 2] = Vertex(triangles[i].p2.p, triangles[i].p2.c);
            }
            return DrawColored(PrimitiveType.TriangleList, triangles.Count, vertices);
        }

        public Rectangle GetRenderedStringRect(BasicPoint location, string s, System.Drawing.Font font, Color color, TextAnchor anchor)
        {
            // Where the text lands on screen: its measured box placed at the location's screen point
            // by the anchor.
            Size size = TextRenderer.MeasureText(s, font);
            PointF at = GetScreenCoordinate(location);
            return new Rectangle(AnchorText(new Point((int)at.X, (int)at.Y), size, anchor), size);
        }

        /// <summary>
        /// The upper-left corner of a text box of the given size whose anchor sits at the point.
        /// </summary>
        public static Point AnchorText(Point at, Size size, TextAnchor anchor)
        {
            // Example: at (100,50) with a 40 by 12 box, LowerRight gives (60,38) and UpperLeft
            // (100,50); an anchor naming no side on an axis centres on it, so Center gives
            // (80,44).
            int x = anchor == TextAnchor.LowerLeft || anchor == TextAnchor.UpperLeft || anchor == TextAnchor.CenterLeft ? at.X
                : anchor == TextAnchor.LowerRight || anchor == TextAnchor.UpperRight || anchor == TextAnchor.CenterRight ? at.X - size.Width
                : at.X - size.Width / 2;
            int y = anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight ? at.Y
                : anchor == TextAnchor.LowerLeft || anchor == TextAnchor.LowerCenter || anchor == TextAnchor.LowerRight ? at.Y - size.Height
                : at.Y - size.Height / 2;
            return new Point(x, y);
        }

        static Rectangle MeasureString(string s, TextAnchor anchor, ref Point sLocation, SlimDX.Direct3D9.Font font)
        {
            // The device font measures the text; sLocation moves from the anchor point to where the
            // text's upper-left corner goes.
            Rectangle measured = font.MeasureString(null, s, DrawTextFormat.Left | DrawTextFormat.NoClip);
            sLocation = AnchorText(sLocation, measured.Size, anchor);
            return new Rectangle(sLocation, measured.Size);
        }

        SlimDX.Direct3D9.Font GetDeviceFont(System.Drawing.FontFamily family, float emSize, System.Drawing.FontStyle style)
        {
            // System.Drawing.Font compares by value, so a new key finds the device font made
            // earlier for the same family, size and style.
            System.Drawing.Font key = new System.Drawing.Font(family, emSize, style);
            if (fontsOfDevice == null)
                fontsOfDevice = new Dictionary<System.Drawing.Font, SlimDX.Direct3D9.Font>();
            SlimDX.Direct3D9.Font font;
            if (!fontsOfDevice.TryGetValue(key, out font))
            {
                // One device font is made per distinct font and kept for later calls.
                font = new SlimDX.Direct3D9.Font(Device, key);
                fontsOfDevice.Add(key, font);
            }
            return font;
        }

        public void Render(BasicPoint location, string s, System.Drawing.Font font, Color color, TextAnchor anchor)
        {
            Render(location, s, font, color, anchor, false);
        }

        public void Render(BasicPoint location, string s, System.Drawing.Font font, Color color, TextAnchor anchor, bool outline)
        {
            if (Device == null)
                return;
            SlimDX.Direct3D9.Font deviceFont = GetDeviceFont(font.FontFamily, font.Size, font.Style);
            PointF at = GetScreenCoordinate(location);
            // The location's screen point, truncated to whole pixels, is where the anchor sits.
            Point sLocation = new Point((int)at.X, (int)at.Y);
            if (outline)
            {
                // The outline is the text one pixel off in each direction, in the colour that stands
                // out against the text's own.
                Color around = color.GetBrightness() > 0.5f ? Color.Black : Color.White;
                // The four offset copies go first, so the text drawn last sits on top.
                foreach (Size offset in new[] { new Size(-1, 0), new Size(1, 0), new Size(0, -1), new Size(0, 1) })
                    DrawString(s, around, anchor, deviceFont, sLocation + offset);
            }
            DrawString(s, color, anchor, deviceFont, sLocation);
        }

        void DrawString(string s, Color color, TextAnchor anchor, SlimDX.Direct3D9.Font font, Point sLocation)
        {
            MeasureString(s, anchor, ref sLocation, font);
            // With a null sprite the font draws on its own.
            font.DrawString(null, s, sLocation.X, sLocation.Y, new Color4(color));
        }

        public bool Render(List<BasicPoint> points, float size, Styles.PointStyle style)
        {
            bool drawn = true;
            // Every point is drawn even after a failure; the result is true only if all of them
            // drew.
            foreach (BasicPoint p in points)
                drawn &= Render(p, size, style);
            return drawn;
        }

        /// <summary>
        /// Example: size 8 at 0.5 world units a pixel gives h = 2, a mark 4 units or 8 pixels
        /// across.
        /// </summary>
        public bool Render(BasicPoint p, float size, Styles.PointStyle style)
        {
            // size is in pixels, so the mark keeps its size on screen as the view zooms.
            return RenderPointMark(this, p, size * GetPixelSize() / 2, style);
        }

        /// <summary>
        /// Draws a point mark of half-size h through either view's line and polygon calls.
        /// </summary>
        public static bool RenderPointMark(IGeometryRenderer renderer, BasicPoint p, double h, Styles.PointStyle style)
        {
            // Offsets of h along x and y, so every mark keeps the point's z and spans 2h each way.
            BasicVector x = new BasicVector(h, 0, 0), y = new BasicVector(0, h, 0);
            switch (style)
            {
                case Styles.PointStyle.Cross:
                    return renderer.Render(new List<BasicLine> { new BasicLine(p - x, p + x), new BasicLine(p - y, p + y) });
                case Styles.PointStyle.X:
                    return renderer.Render(new List<BasicLine> { new BasicLine(p - x - y, p + x + y), new BasicLine(p - x + y, p + x - y) });
                case Styles.PointStyle.Square:
                    return renderer.Render(new List<BasicPoint> { p - x - y, p + x - y, p + x + y, p - x + y });
                case Styles.PointStyle.Diamond:
                    return renderer.Render(new List<BasicPoint> { p - y, p + x, p + y, p - x });
                default:
                    // Any other style is a 16-sided circle of radius h in 22.5° steps, closed by
                    // the polygon overload.
                    List<BasicPoint> circle = new List<BasicPoint>();
                    for (int i = 0; i < 16; i++)
                        circle.Add(new BasicPoint(p.x + h * Math.Cos(i * Math.PI / 8), p.y + h * Math.Sin(i * Math.PI / 8), p.z));
                    return renderer.Render(circle);
            }
        }

        public void BeginBuildRenderedGeometry()
        {
            // The geometry is drawn later under the world matrix current now.
            if (makeDrawList == null)
                makeDrawList = new List<RenderedGeometry>();
            // The geometry keeps the device it will draw itself with later.
            RenderedGeometry geometry = new Legacy.SlimDX9RenderedGeometry(Device);
            // The world matrix in force at Begin is stored with the geometry.
            geometry.WorldTransform = GetCurrentWorldMatrix();
            makeDrawList.Add(geometry);
        }

        public RenderedGeometry EndBuildRenderedGeometry()
        {
            // End takes the innermost build, which it removes from the stack, so it needs a
            // matching Begin before it; Commit finalises the geometry before it is handed back.
            RenderedGeometry geometry = makeDrawList[makeDrawList.Count - 1];
            makeDrawList.RemoveAt(makeDrawList.Count - 1);
            geometry.Commit();
            return geometry;
        }

        /// <summary>
        /// A view draws at once, out of no shared buffer: it has no sub-render to give.
        /// </summary>
        public ISubRender GetSubRender()
        {
            return default(ISubRender);
        }

        public InteractionFlags GetInteractionFlags()
        {
            // The mouse buttons held and the modifier keys, as the pick handlers read them.
            InteractionFlags flags = InteractionFlags.None;
            // Each held button and modifier key adds its flag; none held gives None.
            if (mouseLeftDown) flags |= InteractionFlags.NormalDrag;
            if (mouseRightDown) flags |= InteractionFlags.SecondaryDrag;
            if (mouseMiddleDown) flags |= InteractionFlags.TertiaryDrag;
            if ((ModifierKeys & Keys.Control) != 0) flags |= InteractionFlags.ControlStyle;
            if ((ModifierKeys & Keys.Shift) != 0) flags |= InteractionFlags.ShiftStyle;
            if ((ModifierKeys & Keys.Alt) != 0) flags |= InteractionFlags.AlternateStyle;
            return flags;
        }
        #endregion

        #region "Disposal"

        IContainer components;
        ToolTip toolTip;

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing; the device release below runs
            // either way.
            if (disposing)
            {
                components?.Dispose();
                toolTip?.Dispose();
            }
            ReleaseResources();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer ticks after 500 ms. Selectable lets the control take focus for keys, and
        /// UserPaint with AllPaintingInWmPaint keeps all painting in the Paint handler.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            toolTip = new ToolTip(components);
            MousOverTimer = new System.Windows.Forms.Timer(components) { Interval = 500 };
            MousOverTimer.Tick += MouseOverTimer_Tick;
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        void ReleaseResources()
        {
            // Layers go first, then the pattern buffers, then the device they were made on, then
            // Direct3D; clearing initialized sends Paint back to the plain background.
            DestroyRenderLayers();
            foreach (VertexBuffer pattern in new[] { axisVertexes, crossVertexes, circleVertexes, LineVertexBuffer })
                pattern?.Dispose();
            axisVertexes = crossVertexes = circleVertexes = null;
            LineVertexBuffer = null;
            Device?.Dispose();
            Device = null;
            direct3D?.Dispose();
            direct3D = null;
            initialized = false;
        }

        #endregion
    }
}
