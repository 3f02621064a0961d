using PririRen;
using GarviZo;
using ObveRex;
using CalvoTia;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValtaVel.Vertices;
using Component = System.ComponentModel.Component;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Device = SharpDX.Direct3D11.Device;
using Buffer = SharpDX.Direct3D11.Buffer;
using BoundingBox = PririRen.BoundingBox;
using Message = System.Windows.Forms.Message;

namespace ValtaVel
{
    public partial class D3D11View : Control, IGeometryRenderer
    {
        /// <summary>
        /// Container that owns the tooltip and the context-menu timer, so disposing it in Dispose
        /// disposes both.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Custom cursors for panning and rotating; while they are null, MouseDown falls back to
        /// the system SizeAll and Hand cursors.
        /// </summary>
        private Cursor panCursor;
        private Cursor rotateCursor;
        private Cursor zoomCursor;
        private Cursor splitterCursor;
        private ToolTip toolTip1;
        private bool isBasicGraphics;
        private bool showCursorHelp;
        private System.Windows.Forms.Timer contextMenuTimer;
        /// <summary>
        /// Set true by the first tick of contextMenuTimer, which stops itself on that tick; it
        /// stays true until reset through ContextMenuTimeUp.
        /// </summary>
        private bool contextMenuTimeUp;
        private string cursorHelpText;
        /// <summary>
        /// One flag per button, set on MouseDown and cleared only by the same button's MouseUp, so
        /// several buttons can be held at once.
        /// </summary>
        private bool mouseLeftDown;
        private bool mouseRightDown;
        private bool mouseMiddleDown;
        /// <summary>
        /// True once the mouse has moved off mouseDownPoint with any button held; a left release
        /// while it is set raises WindowSelect, and MouseUp always clears it.
        /// </summary>
        private bool inDrag;
        private bool mouseZoomPlusForward;
        /// <summary>
        /// Flips the sign of both rotation angles in TryRotate.
        /// </summary>
        private bool mouseReverseRotation;
        private bool lightingEnabled;
        /// <summary>
        /// Fraction of the client width given to the nest view; HandleResize multiplies the width
        /// by it to place the splitter, so the constructor's value of 1 leaves no preview viewport.
        /// </summary>
        private float viewTargetPercent;
        /// <summary>
        /// Splitter x in client pixels: the nest viewport's width and the preview viewport's left
        /// edge. It is recomputed only in HandleResize, so it is 0 before the first resize.
        /// </summary>
        private int splitPos;
        private bool disableGradientBackground;
        private bool in3DExport;
        private float pixelSize;
        private Color colorGradientFrom;
        private Color colorGradientTo;
        /// <summary>
        /// Background colours: previewViewBackColor fills the preview, nestViewBackColor the nest
        /// view when the gradient is off, and focusBackColor replaces the latter while the control
        /// has focus unless it is left Empty.
        /// </summary>
        private Color previewViewBackColor;
        private Color nestViewBackColor;
        private Color focusBackColor;
        private double nestWidth;
        private OnMouseUpHandler mouseButtonUp;
        private OnMouseDownHandler mouseButtonDown;
        private OnMouseDoubleClickedHandler mouseDoubleClicked;
        private OnMouseEnterD3DHandler mouseEnterD3D;
        private OnMouseLeaveD3DHandler mouseLeaveD3D;
        private OnWindowSelectHandler windowSelect;
        /// <summary>
        /// The mode a left-button press starts, copied into activeMouseMode by MouseDown; Null or
        /// PassToParent leave left drags to window selection.
        /// </summary>
        private MouseMessageMode mouseMessages;
        /// <summary>
        /// Overrides lightingEnabled without losing its value: LightingEnabled reports false while
        /// this is set.
        /// </summary>
        private bool tempLightingDisabled;
        private float drawThickness;
        private DefaultVisibilityManager defaultVisibilityManager;
        private bool disableRenderModeChange;
        private OnRenderHandler onRender;
        private int currentSubtexture;
        private IVisibilityManager visibilityManager;
        /// <summary>
        /// Sphere around the last box given to GetBoundingSphere; SetPreviewCamera aims at its
        /// centre and backs off three radii, falling back to the origin and the current distance
        /// while these are unset.
        /// </summary>
        private BasicPoint boundingSphereCenter;
        private double boundingSphereRadius;
        /// <summary>
        /// Mirrors of activeMouseMode for the public InPanning, InRotating and InMode properties;
        /// MouseDown sets them together and MouseUp clears them together.
        /// </summary>
        private bool inPanning;
        /// <summary>
        /// The camera that input, picking and the matrix properties work on: nestCam or previewCam,
        /// switched on every mouse press by the side of the splitter pressed.
        /// </summary>
        protected Camera11 activeCamera;
        protected Camera11 nestCam;
        protected Camera11 previewCam;
        /// <summary>
        /// Where the current press started: the origin for drag detection, MouseDownDelta and the
        /// WindowSelect rectangle.
        /// </summary>
        private Point mouseDownPoint;
        /// <summary>
        /// Last mouse position used for picking and for the deltas of pan, rotate and zoom; it is
        /// updated on press, release and free moves, and the camera modes advance it through their
        /// ref argument.
        /// </summary>
        private Point lastMousePoint;
        private OnMouseMovedHandler onMouseMoved;
        private bool inRotating;
        /// <summary>
        /// Mode of the press in progress, Null between presses; while it is a camera mode,
        /// MouseMove drives the camera instead of raising OnMouseMoved.
        /// </summary>
        private MouseMessageMode activeMouseMode;
        private bool inMode;
        /// <summary>
        /// Box last fitted by FitNestView; only non-empty boxes reach it.
        /// </summary>
        private BoundingBox lastBoundingBox;
        private PickVectorChangedHandler onPickVectorChanged;
        private bool cameraModified;
        private CameraModifiedHandler onCameraModified;
        private MouseButtons lastButtonDown;
        private MouseMessageMode savedMouseMode;
        private string pendingHelpText;
        /// <summary>
        /// Guard that makes a nested GetSnapshot call return null while one is being taken.
        /// </summary>
        private bool snapshotInProgress;
        /// <summary>
        /// Bitmap the current snapshot's tiles are copied into; CopyToSnapshot writes it, and
        /// GetSnapshot hands it to the caller and clears the field.
        /// </summary>
        private Bitmap snapshotBitmap;
        private SnapshotProgress snapshotProgress;
        private Color drawColor;
        /// <summary>
        /// Render plans drawn after autoDraw in every view and snapshot tile, main first, so
        /// temporary geometry lands over it.
        /// </summary>
        private RenderPlan mainRender;
        private RenderPlan tempRender;
        /// <summary>
        /// Linear, clamped sampler bound to pixel-shader slot 0 whenever the texture shaders are
        /// selected.
        /// </summary>
        private SamplerState samplerState;
        private VertexShader colorVertexShader;
        private VertexShader textureVertexShader;
        private VertexShader constantColorVertexShader;
        private PixelShader colorPixelShader;
        private PixelShader texturePixelShader;
        private PixelShader constantColorPixelShader;
        private InputLayout layoutColored;
        private InputLayout layoutTextured;
        private InputLayout layoutConstantColor;
        /// <summary>
        /// Swap chain back buffer and its matching depth buffer, both sized to the client area (at
        /// least 1 by 1) and remade by ResizeBuffers.
        /// </summary>
        private Texture2D backBuffer;
        private Texture2D depthBuffer;
        private SharpDX.DXGI.SwapChain swapChain;
        private RenderTargetView renderTargetView;
        private DepthStencilView depthStencilView;
        /// <summary>
        /// Model transform multiplied in front of the camera's view and projection; changing it
        /// through WorldMatrix, PopWorldMatrix or MultWorldMatrix re-uploads the constant buffer
        /// while a frame is open.
        /// </summary>
        private BasicMatrix worldMatrix;
        private BasicMatrix viewMatrix;
        private BasicMatrix projectionMatrix;
        /// <summary>
        /// Texture transform with its own push and pop stack; it is not part of the constant
        /// buffer, so changing it uploads nothing.
        /// </summary>
        private BasicMatrix textureMatrix;
        /// <summary>
        /// Vertex buffer of the last draw; each draw disposes it and creates a new one sized to its
        /// own vertices.
        /// </summary>
        private Buffer vertexBuffer;
        /// <summary>
        /// One Matrix for vertex-shader slot 0, created on its first upload.
        /// </summary>
        private Buffer constantBuffer;
        /// <summary>
        /// One Vector4 for pixel-shader slot 1, created on its first upload.
        /// </summary>
        private Buffer lightBuffer;
        private DeviceContext deviceContext;
        private Device device;
        /// <summary>
        /// Geometry drawn first in every view and in each snapshot tile.
        /// </summary>
        private List<RenderedGeometry> autoDraw;
        private float texelSize;
        private ShaderMode shaderMode;
        /// <summary>
        /// True between StartRender and StopRender; CanRender requires it, so draw calls outside a
        /// frame return false, and ApplyTransforms uploads matrices only while it is set.
        /// </summary>
        private bool renderStarted;
        public List<WorldAndTextureTransform> GPUTextureTransformList;
        /// <summary>
        /// Held for a whole frame in Render and for a whole snapshot in GetSnapshot, so a snapshot
        /// swapping the render targets cannot interleave with a frame on another thread.
        /// </summary>
        private object renderLock;
        /// <summary>
        /// Saved world and texture matrices; each push stores a copy, so later changes to the
        /// current matrix leave the saved one alone.
        /// </summary>
        private Stack<BasicMatrix> worldMatrixStack;
        private Stack<BasicMatrix> textureMatrixStack;
        /// <summary>
        /// Textures kept by PreloadLargeTexture, without duplicates, until UnloadTextures; the list
        /// is created on the first preload.
        /// </summary>
        private List<GenericLargeTexture> largeTextures;
        private GenericLargeTexture currentLargeTexture;
        /// <summary>
        /// Non-null between BeginBuildRenderedGeometry and EndBuildRenderedGeometry; while set,
        /// line and triangle calls are collected here instead of drawn, and text is skipped.
        /// </summary>
        private D3D11RenderedGeometry buildingGeometry;
        private List<RenderedGeometry> subRenders;
        private BasicTesselation tesselation;
        /// <summary>
        /// Makes IsDeviceReady false while set; InitializeDevice clears it.
        /// </summary>
        private bool deviceLost;
        /// <summary>
        /// Client size seen by the last HandleResize; a different size raises UserResized.
        /// </summary>
        private Size lastClientSize;
        /// <summary>
        /// True between WM_ENTERSIZEMOVE and WM_EXITSIZEMOVE, while the user drags the window
        /// frame; it defers buffer resizing and the window-state check on WM_SIZE.
        /// </summary>
        private bool inSizeMove;
        /// <summary>
        /// Form state seen last by UpdateWindowState, so pause and resume are raised only on
        /// entering or leaving Minimized.
        /// </summary>
        private FormWindowState lastWindowState;
        private EventHandler<EventArgs> appActivated;
        private EventHandler<EventArgs> appDeactivated;
        private EventHandler<EventArgs> monitorChanged;
        private EventHandler<EventArgs> pauseRendering;
        private EventHandler<EventArgs> resumeRendering;
        private EventHandler<CancelEventArgs> screensaver;
        private EventHandler<EventArgs> systemResume;
        private EventHandler<EventArgs> systemSuspend;
        private EventHandler<EventArgs> userResized;
        private D3D11RenderedGeometry boundingBoxGeometry;
        /// <summary>
        /// The camera being drawn (the nest or the preview camera, or a snapshot's tile), whose
        /// view and projection the shaders get; screenSpace draws under none.
        /// </summary>
        private Camera11 renderCamera;
        /// <summary>
        /// While true, UpdateConstantBuffer uploads the identity, so vertices are taken as clip
        /// coordinates; the background, splitter and text draws set it and reset it afterwards.
        /// </summary>
        private bool screenSpace;
        /// <summary>
        /// The matrix last uploaded, so an unforced UpdateConstantBuffer with the same matrix skips
        /// the upload.
        /// </summary>
        private Matrix lastWorldViewProjection;
        /// <summary>
        /// The swap chain's target; a snapshot draws into another one meanwhile.
        /// </summary>
        private RenderTargetView screenTargetView;

        /// <summary>
        /// Win32 call that marks a client rectangle as already painted, removing it from the
        /// window's update region; RECT below gives its layout.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern bool ValidateRect(IntPtr hWnd, ref RECT lpRect);

        public bool In3DExport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return in3DExport;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                in3DExport = value;
            }
        }

        public Color ColorGradientFrom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return colorGradientFrom;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                colorGradientFrom = value;
            }
        }

        public Color ColorGradientTo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return colorGradientTo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                colorGradientTo = value;
            }
        }

        public bool IsBasicGraphics
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return isBasicGraphics;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isBasicGraphics = value;
            }
        }

        /// <summary>
        /// Equals splitPos, read through the nest viewport, so it is 0 before the first resize.
        /// </summary>
        public double nestWindowWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetNestViewport().Width;
            }
        }

        public bool ShowCursorHelp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return showCursorHelp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                showCursorHelp = value;
            }
        }

        /// <summary>
        /// Write-only: the text is stored, and the tooltip shows it at once only while cursor help
        /// is on; turning ShowCursorHelp on later does not reapply the stored text.
        /// </summary>
        public string CursorHelpText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cursorHelpText = value;
                if (showCursorHelp && toolTip1 != null)
                    toolTip1.SetToolTip(this, value);
            }
        }

        public bool MouseZoomPlusForward
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mouseZoomPlusForward = value;
            }
        }

        public bool MouseReverseRotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mouseReverseRotation = value;
            }
        }

        /// <summary>
        /// Recomputes from the active camera on each call rather than returning the cached
        /// pixelSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetPixelSize()
        {
            return CalculatePixelSize();
        }

        public Color PreviewViewBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return previewViewBackColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                previewViewBackColor = value;
            }
        }

        /// <summary>
        /// Write side of the same colour NoFocusBackColor reads and writes.
        /// </summary>
        public Color NestViewBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nestViewBackColor = value;
            }
        }

        public Color FocusBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return focusBackColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                focusBackColor = value;
            }
        }

        public Color NoFocusBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nestViewBackColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nestViewBackColor = value;
            }
        }

        /// <summary>
        /// Same storage as SetColor: setting it changes the colour later lines and triangles are
        /// drawn in, and reading it returns the current draw colour.
        /// </summary>
        public Color WarningBackgroundColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return drawColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                drawColor = value;
            }
        }

        /// <summary>
        /// Compares references, so it is true only while activeCamera is the preview camera object
        /// itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerStepThrough]
        public bool IsCameraPreview()
        {
            return activeCamera == previewCam;
        }

        public event OnMouseUpHandler MouseButtonUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                mouseButtonUp += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                mouseButtonUp -= value;
            }
        }

        public event OnMouseDownHandler MouseButtonDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                mouseButtonDown += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                mouseButtonDown -= value;
            }
        }

        public event OnMouseDoubleClickedHandler MouseDoubleClicked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                mouseDoubleClicked += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                mouseDoubleClicked -= value;
            }
        }

        public event OnMouseEnterD3DHandler MouseEnterD3D
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                mouseEnterD3D += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                mouseEnterD3D -= value;
            }
        }

        public event OnMouseLeaveD3DHandler MouseLeaveD3D
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                mouseLeaveD3D += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                mouseLeaveD3D -= value;
            }
        }

        public event OnWindowSelectHandler WindowSelect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                windowSelect += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                windowSelect -= value;
            }
        }

        public MouseMessageMode MouseMessages
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mouseMessages;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mouseMessages = value;
            }
        }

        public float ViewTargetPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewTargetPercent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                viewTargetPercent = value;
            }
        }

        /// <summary>
        /// Both cameras start 1000 units back along -z looking at the origin, with near 1 and far
        /// 100000 until a fit sets tighter planes. With viewTargetPercent at 1 the nest view takes
        /// the whole width, so the preview stays hidden until the percent drops. The Direct3D
        /// device is not made here; it waits for the window handle in OnHandleCreated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public D3D11View()
        {
            components = new Container();
            toolTip1 = new ToolTip(components);
            // Interval in milliseconds; the timer belongs to components.
            contextMenuTimer = new System.Windows.Forms.Timer(components) { Interval = 500 };
            contextMenuTimer.Tick += contextMenuTimer_Tick;
            nestCam = new Camera11 { NearPlane = 1, FarPlane = 100000, UseFieldOfView = true, Active = true };
            previewCam = new Camera11 { NearPlane = 1, FarPlane = 100000, UseFieldOfView = true, Active = true, AllowOverRotate = true };
            foreach (Camera11 camera in new[] { nestCam, previewCam })
            {
                camera.SetTargetPosition(0, 0, 0);
                camera.SetCameraPosition(0, 0, -1000);
                camera.Distance = 1000;
            }
            activeCamera = nestCam;
            viewTargetPercent = 1;
            worldMatrix = new BasicMatrix();
            textureMatrix = new BasicMatrix();
            worldMatrixStack = new Stack<BasicMatrix>();
            textureMatrixStack = new Stack<BasicMatrix>();
            autoDraw = new List<RenderedGeometry>();
            renderLock = new object();
            showCursorHelp = true;
            drawThickness = 1;
            // Selectable lets the control take focus, which MouseDown asks for so key commands
            // arrive; UserPaint with AllPaintingInWmPaint routes all painting through the Paint
            // handler, which together with the empty OnPaintBackground keeps WinForms from erasing
            // over the Direct3D frame.
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Paint += D3D11View_Paint;
            MouseMove += D3D11View_MouseMove;
            MouseDown += D3D11View_MouseDown;
            MouseUp += D3D11View_MouseUp;
            MouseWheel += D3D11View_MouseWheel;
            MouseEnter += D3D11View_MouseEnter;
            MouseLeave += D3D11View_MouseLeave;
            MouseDoubleClick += D3D11View_MouseDoubleClick;
            KeyPress += D3D11View_KeyPress;
            KeyDown += D3D11View_KeyDown;
            KeyUp += D3D11View_KeyUp;
        }

        public bool ContextMenuTimeUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return contextMenuTimeUp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                contextMenuTimeUp = value;
            }
        }

        /// <summary>
        /// Stopping first makes the timer fire once per start; the flag then stays true until
        /// someone resets ContextMenuTimeUp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void contextMenuTimer_Tick(object sender, EventArgs e)
        {
            contextMenuTimer.Stop();
            contextMenuTimeUp = true;
        }

        public event OnRenderHandler OnRender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                onRender += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                onRender -= value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IVisibilityManager VisibilityManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return visibilityManager;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                visibilityManager = value;
            }
        }

        /// <summary>
        /// Any value other than NestView selects the preview camera. This changes only which camera
        /// input and picking use; Render always draws both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActiveView(CamView cv)
        {
            activeCamera = cv == CamView.NestView ? nestCam : previewCam;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPreviewCamera(PreviewViewCam pvCam)
        {
            // Top looks straight down, Iso from a corner above, Side from the front.
            BasicPoint c = boundingSphereCenter ?? new BasicPoint();
            // Three radii of the stored sphere: a box from (0,0,0) to (200,100,0) has radius about
            // 111.8, so the eye stands about 335.4 from the centre. Without a sphere the current
            // distance is kept.
            float distance = (float)(boundingSphereRadius > 0 ? boundingSphereRadius * 3 : previewCam.Distance);
            BasicVector direction = pvCam == PreviewViewCam.Iso ? new BasicVector(1, -1, -1) : pvCam == PreviewViewCam.Side ? new BasicVector(0, -1, -0.0001) : new BasicVector(0, 0, -1);
            // Normalizing first makes the distance exact whatever the direction's length: the Iso
            // vector (1,-1,-1) scaled to 335.4 puts the eye about 193.6 along +x, -y and -z from
            // the centre.
            direction = direction.Normalized() * distance;
            previewCam.SetTargetPosition((float)c.x, (float)c.y, (float)c.z);
            previewCam.SetCameraPosition((float)(c.x + direction.x), (float)(c.y + direction.y), (float)(c.z + direction.z));
            // Side looks almost along -y, so world y would be nearly parallel to the view
            // direction and cannot serve as up; -z is used there, while Top and Iso keep +y.
            previewCam.SetCameraUpAxis(pvCam == PreviewViewCam.Side ? new Vector3(0, 0, -1) : Vector3.UnitY);
            previewCam.Distance = distance;
            // Raises OnCameraModified and invalidates, so the new view is painted.
            RaiseCameraModified();
        }

        /// <summary>
        /// Stores rather than returns, for SetPreviewCamera: the centre is the box's midpoint and
        /// the radius half its diagonal, so (0,0,0) to (200,100,0) gives centre (100,50,0) and
        /// radius about 111.8.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetBoundingSphere(BasicPoint pMax, BasicPoint pMin)
        {
            boundingSphereCenter = new BasicPoint((pMax.x + pMin.x) / 2, (pMax.y + pMin.y) / 2, (pMax.z + pMin.z) / 2);
            boundingSphereRadius = pMax.DistanceFrom(pMin) / 2;
        }

        /// <summary>
        /// Fits whichever camera is active, with the nest view's default padding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitView(BoundingBox allBBox)
        {
            FitView(allBBox, IsCameraPreview() ? CamView.PreviewView : CamView.NestView);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitView(BoundingBox allBBox, CamView cv)
        {
            if (cv == CamView.NestView)
                FitNestView(allBBox);
            else
                FitPreviewView(allBBox);
        }

        /// <summary>
        /// The padding applies to the nest view only; the preview is framed by its bounding sphere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitViews(BoundingBox nestBBox, BoundingBox previewBBox, float padPercent = 0.1f)
        {
            FitNestView(nestBBox, padPercent);
            FitPreviewView(previewBBox);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitNestView(BoundingBox allBBox, float padPercent = 0.1f)
        {
            // Straight down on the box's centre, from where the padded box fills the nest viewport.
            if (allBBox == null || allBBox.IsEmpty)
                return;
            // Reached only for non-empty boxes, since null and empty ones return above.
            lastBoundingBox = allBBox;
            // Viewport and aspect are refreshed first because the distance below depends on the
            // aspect.
            Viewport viewport = GetNestViewport();
            nestCam.Viewport = viewport;
            nestCam.Width = Math.Max(1, viewport.Width);
            nestCam.Height = Math.Max(1, viewport.Height);
            nestCam.AspectRatio = nestCam.Width / nestCam.Height;
            BasicPoint center = allBBox.Centroid;
            // Takes whichever is tighter, the height or the width turned into a height by the
            // aspect, then pads it: an 800 by 600 viewport (aspect 1.333) and a 400 by 150 box
            // give 400 / 1.333 = 300, which beats 150, and 300 × 1.1 / 2 = 165.
            double halfHeight = Math.Max(allBBox.Height, allBBox.Width / nestCam.AspectRatio) * (1 + padPercent) / 2;
            // Distance at which that half height fills half the field of view: with a π/4 field of
            // view, 165 / tan(π/8) ≈ 165 / 0.414 ≈ 398.
            float distance = (float)(halfHeight / Math.Tan(nestCam.FieldOfView / 2));
            nestCam.SetCameraUpAxis(Vector3.UnitY);
            nestCam.SetTargetPosition((float)center.x, (float)center.y, (float)center.z);
            nestCam.SetCameraPosition((float)center.x, (float)center.y, (float)center.z - distance);
            nestCam.Distance = distance;
            // Comes after Distance is set, because the clip planes are derived from it.
            SetZplane(false, allBBox);
            RaiseCameraModified();
        }

        /// <summary>
        /// The depth allowance is the box's diagonal plus its z extent, around the camera's
        /// distance. Near never drops below a hundredth of the distance, since a near plane close
        /// to zero would waste depth-buffer precision. For distance 398 and a flat 400 by 150 box
        /// (diagonal 427): near = max(3.98, -29) = 3.98 and far = 796 + 427 = 1223.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetZplane(bool fromPreviewView, BoundingBox bbox)
        {
            Camera11 c = fromPreviewView ? previewCam : nestCam;
            double depth = bbox.max.DistanceFrom(bbox.min) + (bbox.max.z - bbox.min.z);
            c.NearPlane = (float)Math.Max(c.Distance / 100, c.Distance - depth);
            c.FarPlane = (float)(2 * c.Distance + depth);
        }

        /// <summary>
        /// Order matters: the sphere is stored before SetPreviewCamera reads it, and SetZplane runs
        /// after the distance it uses has been set. The preview always ends in the Iso direction,
        /// and null or empty boxes leave the camera alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitPreviewView(BoundingBox allBBox)
        {
            if (allBBox == null || allBBox.IsEmpty)
                return;
            Viewport viewport = GetPreviewViewport();
            previewCam.Viewport = viewport;
            previewCam.Width = Math.Max(1, viewport.Width);
            previewCam.Height = Math.Max(1, viewport.Height);
            previewCam.AspectRatio = previewCam.Width / previewCam.Height;
            GetBoundingSphere(allBBox.max, allBBox.min);
            SetPreviewCamera(PreviewViewCam.Iso);
            SetZplane(true, allBBox);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSplitPos()
        {
            return splitPos;
        }

        /// <summary>
        /// The width is splitPos, 0 until the first resize; depth spans 0 to 1, which GetPickLine
        /// uses as its near and far depths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Viewport GetNestViewport()
        {
            // The nest view lies left of the splitter, the preview right of it.
            return new Viewport(0, 0, splitPos, ClientSize.Height, 0, 1);
        }

        /// <summary>
        /// Takes what is left of the width: a client 1000 wide with splitPos 600 gives x 600 and
        /// width 400. With the splitter at the full width it is 0 wide, and Render skips it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Viewport GetPreviewViewport()
        {
            return new Viewport(splitPos, 0, ClientSize.Width - splitPos, ClientSize.Height, 0, 1);
        }

        /// <summary>
        /// Makes the Direct3D 11 device once the view has a window. Where there is none (no
        /// Direct3D here), the answer is false and the view stays a plain control whose cameras,
        /// picking and layers still work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InitializeEngine()
        {
            try
            {
                InitializeDevice();
                return true;
            }
            catch (Exception e) when (e is SharpDXException || e is DllNotFoundException)
            {
                // Frees whatever was created before the failure, so IsDeviceReady and the other
                // null checks see no half-built device. Exceptions of other types still propagate.
                ReleaseDevice();
                return false;
            }
        }

        /// <summary>
        /// The swap chain needs the window handle, so the device can only be made once the handle
        /// exists; a failure is absorbed by InitializeEngine and leaves painting to the
        /// plain-background path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            InitializeEngine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeDevice()
        {
            // A hardware device with a windowed swap chain on this control, and its render targets.
            SwapChainDescription description = new SwapChainDescription
            {
                BufferCount = 1,
                ModeDescription = new ModeDescription(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height), new Rational(60, 1), Format.R8G8B8A8_UNorm),
                IsWindowed = true,
                OutputHandle = Handle,
                SampleDescription = new SampleDescription(1, 0),
                SwapEffect = SwapEffect.Discard,
                Usage = Usage.RenderTargetOutput
            };
            // Throws a SharpDXException where no hardware device can be made, which
            // InitializeEngine catches. The mode size above is clamped to at least 1, so a control
            // with no area still gets a valid swap chain.
            Device.CreateWithSwapChain(DriverType.Hardware, DeviceCreationFlags.BgraSupport, description, out device, out swapChain);
            deviceContext = device.ImmediateContext;
            // One sampler for all textures: linear filtering and clamped edges, so border texels
            // are not blended with the opposite edge.
            samplerState = new SamplerState(device, new SamplerStateDescription
            {
                Filter = Filter.MinMagMipLinear,
                AddressU = TextureAddressMode.Clamp,
                AddressV = TextureAddressMode.Clamp,
                AddressW = TextureAddressMode.Clamp,
                ComparisonFunction = Comparison.Never,
                MaximumLod = float.MaxValue
            });
            // Also binds the new targets and a full-client viewport.
            CreateRenderTargets();
            deviceLost = false;
        }

        /// <summary>
        /// Views go before the textures they view, and the context and device go last, after
        /// everything made from them; each field is nulled, so a repeated call is harmless and
        /// IsDeviceReady sees the release.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDevice()
        {
            renderTargetView?.Dispose();
            renderTargetView = null;
            depthStencilView?.Dispose();
            depthStencilView = null;
            backBuffer?.Dispose();
            backBuffer = null;
            depthBuffer?.Dispose();
            depthBuffer = null;
            vertexBuffer?.Dispose();
            vertexBuffer = null;
            constantBuffer?.Dispose();
            constantBuffer = null;
            lightBuffer?.Dispose();
            lightBuffer = null;
            samplerState?.Dispose();
            samplerState = null;
            swapChain?.Dispose();
            swapChain = null;
            deviceContext?.Dispose();
            deviceContext = null;
            device?.Dispose();
            device = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateRenderTargets()
        {
            // The back buffer as the render target and a depth buffer of the control's size.
            int width = Math.Max(1, ClientSize.Width), height = Math.Max(1, ClientSize.Height);
            backBuffer = SharpDX.Direct3D11.Resource.FromSwapChain<Texture2D>(swapChain, 0);
            renderTargetView = new RenderTargetView(device, backBuffer);
            // Remembered as the screen's target: StopRender presents only while this is the bound
            // target, and GetSnapshot restores it after drawing offscreen.
            screenTargetView = renderTargetView;
            // Depth and stencil share one 24/8 format, single-sampled like the swap chain; the
            // size matches the back buffer, because a depth view of a different size cannot be
            // bound with it.
            depthBuffer = new Texture2D(device, new Texture2DDescription
            {
                Format = Format.D24_UNorm_S8_UInt,
                ArraySize = 1,
                MipLevels = 1,
                Width = width,
                Height = height,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                BindFlags = BindFlags.DepthStencil,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None
            });
            depthStencilView = new DepthStencilView(device, depthBuffer);
            deviceContext.OutputMerger.SetTargets(depthStencilView, renderTargetView);
            deviceContext.Rasterizer.SetViewport(0, 0, width, height);
        }

        /// <summary>
        /// Resizes the buffers to the current client size; does nothing before a device exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnResetDevice()
        {
            if (device == null)
                return;
            ResizeBuffers();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupCamera(xq7jyOvZuxh8JLicdVw6 cameraSetup, ref Camera11 camera)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCameras()
        {
            // Each camera takes its viewport and the viewport's shape.
            nestCam.Viewport = GetNestViewport();
            previewCam.Viewport = GetPreviewViewport();
            foreach (Camera11 camera in new[] { nestCam, previewCam })
            {
                // Clamped to 1 so the aspect ratio below never divides by zero while a viewport
                // has no width.
                camera.Width = Math.Max(1, camera.Viewport.Width);
                camera.Height = Math.Max(1, camera.Viewport.Height);
                camera.AspectRatio = camera.Width / camera.Height;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render()
        {
            // The nest view and, right of the splitter, the preview, then the splitter; without a
            // device ready nothing is drawn (the control paints its background instead).
            if (!IsDeviceReady())
                return;
            // The same lock as GetSnapshot, so a snapshot swapping the render targets cannot
            // interleave with this frame from another thread.
            lock (renderLock)
            {
                StartRender();
                RenderNestView();
                // Skipped while the splitter sits at the right edge, as with the default
                // full-width nest view.
                if (GetPreviewViewport().Width > 0)
                    RenderPreviewView();
                RenderSplitter();
                StopRender();
                // Cleared so matrices computed outside a frame follow the active camera again.
                renderCamera = null;
            }
            // Raised after the lock is released, so handlers run without holding it.
            onRender?.Invoke(this, EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderNestView()
        {
            // The nest camera's view on its viewport over the background, then the scene.
            DrawBackground(GetNestViewport());
            // After the background, because DrawInViewport leaves its own viewport set, and
            // ApplyCamera replaces both the viewport and the matrix with the nest camera's.
            ApplyCamera(nestCam, true);
            RenderScene();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderPreviewView()
        {
            ClearViewport(GetPreviewViewport(), previewViewBackColor);
            ApplyCamera(previewCam, true);
            // Refreshes the light direction and on/off flag in pixel-shader slot 1 before the
            // preview's scene.
            UpdateLightBuffer();
            RenderScene();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderSplitter()
        {
            // A line at the splitter, when both views show.
            if (splitPos <= 0 || splitPos >= ClientSize.Width)
                return;
            Viewport all = new Viewport(0, 0, ClientSize.Width, ClientSize.Height, 0, 1);
            // Converts the pixel x to clip space, -1 at the left edge and 1 at the right: splitPos
            // 600 of 1000 gives 0.2. The two vertices run the full height, from y = 1 to y = -1.
            float x = 2f * splitPos / ClientSize.Width - 1;
            DrawInViewport(all, PrimitiveTopology.LineList, new[] { new PositionColored11(x, 1, 0, Color.Gray), new PositionColored11(x, -1, 0, Color.Gray) });
        }

        /// <summary>
        /// What both views draw under their camera: the automatic geometry, then the main and the
        /// temporary render plans.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderScene()
        {
            RenderAutoDraw();
            ExecuteRenderPlan(mainRender);
            ExecuteRenderPlan(tempRender);
        }

        /// <summary>
        /// Draws vertices given in the viewport's clip space (-1 to 1 across it, y up) under no
        /// world, view or projection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawInViewport(Viewport viewport, PrimitiveTopology topology, PositionColored11[] vertices)
        {
            // The clip-space vertices spread over this viewport, which stays set afterwards until
            // the next ApplyCamera.
            deviceContext.Rasterizer.SetViewport(viewport.X, viewport.Y, viewport.Width, viewport.Height);
            screenSpace = true;
            // The upload is forced, so the shader's matrix matches screenSpace whatever the cache
            // last recorded; the identity is in slot 0 before the draw.
            UpdateConstantBuffer(true);
            DrawColored(topology, vertices);
            // The world-view-projection of the render camera, or of the active one outside a
            // frame, goes back before any other draw.
            screenSpace = false;
            UpdateConstantBuffer(true);
        }

        public bool DisableGradientBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return disableGradientBackground;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                disableGradientBackground = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawGradientBackground(Viewport viewport, SharpDX.Color fromColor, SharpDX.Color toColor)
        {
            // The two colours from top to bottom, as two triangles over the viewport; the depth
            // is cleared before and after so the scene draws over them.
            Color top = Color.FromArgb(fromColor.A, fromColor.R, fromColor.G, fromColor.B);
            Color bottom = Color.FromArgb(toColor.A, toColor.R, toColor.G, toColor.B);
            deviceContext.ClearDepthStencilView(depthStencilView, DepthStencilClearFlags.Depth, 1, 0);
            // Six vertices forming two triangles over clip space -1 to 1; the top pair carries the
            // from colour and the bottom pair the to colour, so the rasterizer blends them
            // vertically.
            DrawInViewport(viewport, PrimitiveTopology.TriangleList, new[]
            {
                new PositionColored11(-1, 1, 0.5f, top), new PositionColored11(1, 1, 0.5f, top), new PositionColored11(-1, -1, 0.5f, bottom),
                new PositionColored11(1, 1, 0.5f, top), new PositionColored11(1, -1, 0.5f, bottom), new PositionColored11(-1, -1, 0.5f, bottom)
            });
            deviceContext.ClearDepthStencilView(depthStencilView, DepthStencilClearFlags.Depth, 1, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawBackground(Viewport viewport)
        {
            // The nest view's background: the gradient, or where it is off the plain colour (the
            // focus colour while the view has the focus).
            Color back = Focused && !focusBackColor.IsEmpty ? focusBackColor : nestViewBackColor;
            if (disableGradientBackground)
                ClearViewport(viewport, back);
            else
                DrawGradientBackground(viewport, ToSharpDXColor(colorGradientFrom), ToSharpDXColor(colorGradientTo));
        }

        /// <summary>
        /// A one-colour gradient fills only the given viewport, whereas clearing the render target
        /// view would wipe the whole target, including the other view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearViewport(Viewport viewport, Color color)
        {
            SharpDX.Color c = ToSharpDXColor(color);
            DrawGradientBackground(viewport, c, c);
        }

        /// <summary>
        /// Reorders channels from ARGB to the RGBA order of SharpDX's constructor; both use 0–255
        /// bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SharpDX.Color ToSharpDXColor(Color c)
        {
            return new SharpDX.Color(c.R, c.G, c.B, c.A);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderAutoDraw()
        {
            foreach (RenderedGeometry geometry in autoDraw)
                geometry.Render();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderCursorHelp()
        {
            return;
        }

        /// <summary>
        /// The layout-plane point under the last mouse position, as a Vector3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetMouseCoordinate()
        {
            BasicPoint p = GetWorldCoordinate(new BasicPoint(lastMousePoint));
            return new Vector3((float)p.x, (float)p.y, (float)p.z);
        }

        /// <summary>
        /// Shifts control coordinates into the active viewport's own before unprojecting: with the
        /// preview starting at x 600, control x 700 becomes 100. z is a depth within the viewport's
        /// 0 to 1 range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetWorldCoordinate(float x, float y, float z)
        {
            return activeCamera.GetWorldCoordinate(x - activeCamera.Viewport.X, y - activeCamera.Viewport.Y, z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetWorldCoordinate(BasicPoint screenCoordinate)
        {
            // The point of the layout plane (z = 0) under the screen point.
            BasicPoint world;
            // The pick ray through the screen point meets the plane; TryPan gives up when the
            // point written out is null.
            new BasicPlane().Intersect(GetPickLine((float)screenCoordinate.x, (float)screenCoordinate.y), out world);
            return world;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// The line from the eye through the mouse's last position, into the scene.
        /// </summary>
        public BasicInfiniteLine GetPickLine()
        {
            return GetPickLine(lastMousePoint.X, lastMousePoint.Y);
        }

        /// <summary>
        /// Unprojects the same screen point at the viewport's near and far depths; the line through
        /// the two world points is the pick ray, and GetPickVector takes its direction.
        /// </summary>
        private BasicInfiniteLine GetPickLine(float x, float y)
        {
            Vector3 near = GetWorldCoordinate(x, y, activeCamera.Viewport.MinDepth);
            Vector3 far = GetWorldCoordinate(x, y, activeCamera.Viewport.MaxDepth);
            return new BasicInfiniteLine(new BasicPoint(near.X, near.Y, near.Z), new BasicPoint(far.X, far.Y, far.Z));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float CalculatePixelSize()
        {
            // The world size of one pixel at the target's distance.
            pixelSize = activeCamera.Viewport.Height == 0 ? 0 : (float)(2 * (activeCamera.Position - activeCamera.Target).Length() * Math.Tan(activeCamera.FieldOfView / 2)) / activeCamera.Viewport.Height;
            return pixelSize;
        }

        /// <summary>
        /// The first column of the view matrix holds the camera's right axis in world coordinates;
        /// the Y and Z axis methods read the second and third columns the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetScreenXAxis()
        {
            Matrix view = activeCamera.GetViewMatrix();
            return new Vector3(view.M11, view.M21, view.M31);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetScreenYAxis()
        {
            Matrix view = activeCamera.GetViewMatrix();
            return new Vector3(view.M12, view.M22, view.M32);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicVector GetScreenZAxis()
        {
            Matrix view = activeCamera.GetViewMatrix();
            return new BasicVector(view.M13, view.M23, view.M33);
        }

        /// <summary>
        /// Removes back to front, so the indices not yet visited stay valid; does nothing before
        /// the first preload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnloadTextures()
        {
            for (int i = (largeTextures?.Count ?? 0) - 1; i >= 0; i--)
                UnloadTexture(i);
            currentLargeTexture = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnloadTexture(int index)
        {
            largeTextures.RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_Paint(object sender, PaintEventArgs e)
        {
            // Without a device the view is a plain control in its background colour.
            if (IsDeviceReady())
                Render();
            else
                e.Graphics.Clear(nestViewBackColor.IsEmpty ? BackColor : nestViewBackColor);
        }

        public bool MouseLeftDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mouseLeftDown;
            }
        }

        public bool MouseRightDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mouseRightDown;
            }
        }

        public bool MouseMiddleDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mouseMiddleDown;
            }
        }

        public bool InPanning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return inPanning;
            }
        }

        public bool InRotating
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return inRotating;
            }
        }

        public bool InMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return inMode;
            }
        }

        public bool InDrag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return inDrag;
            }
        }

        public bool AnyMouseDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mouseLeftDown || mouseRightDown || mouseMiddleDown;
            }
        }

        public event OnMouseMovedHandler OnMouseMoved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                onMouseMoved += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                onMouseMoved -= value;
            }
        }

        public event OnMousePickHandler OnMousePick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                return;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseMove(object sender, MouseEventArgs e)
        {
            // A move of even one pixel from the press point with a button held counts as a drag.
            if (AnyMouseDown && (e.X != mouseDownPoint.X || e.Y != mouseDownPoint.Y))
                inDrag = true;
            BasicVector pickVector = GetPickVector(e.Location);
            // During a camera mode the move goes to the camera and the method returns, so
            // OnMouseMoved and OnPickVectorChanged are not raised; lastMousePoint is passed by
            // reference for the mode to advance.
            if (activeMouseMode != MouseMessageMode.Null && activeMouseMode != MouseMessageMode.PassToParent)
            {
                if (HandleMouseMode(e, ref pickVector, ref lastMousePoint))
                    RaiseCameraModified();
                return;
            }
            // Free moves record the point before raising events, so handlers reading GetPickLine
            // or GetMouseCoordinate see this position.
            lastMousePoint = e.Location;
            onMouseMoved?.Invoke(this, e);
            RaisePickVectorChanged();
        }

        /// <summary>
        /// For a monitor 1920 wide starting at x 0, x 959 is Left and x 960 is Right.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ScreenSide GetScreenSide(Point p)
        {
            // Left or right of the middle of the screen the point is on.
            Rectangle screen = Screen.FromPoint(p).Bounds;
            return p.X < screen.Left + screen.Width / 2 ? ScreenSide.Left : ScreenSide.Right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicVector GetPreviewOffsetVector(BasicVector vector)
        {
            // A screen vector (pixels, y down) as the world vector it stands for in the preview.
            Matrix view = previewCam.GetViewMatrix();
            // World units per pixel at the camera's distance, as in CalculatePixelSize but for the
            // preview camera, with the height clamped to 1.
            float size = (float)(2 * previewCam.Distance * Math.Tan(previewCam.FieldOfView / 2)) / Math.Max(1, previewCam.Viewport.Height);
            BasicVector x = new BasicVector(view.M11, view.M21, view.M31);
            BasicVector y = new BasicVector(view.M12, view.M22, view.M32);
            // Screen y grows downward while the camera's up axis points up, hence the minus: a
            // vector (10, 5) at 2 units a pixel becomes 20 along the right axis and 10 against the
            // up axis.
            return (x * vector.x - y * vector.y) * size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicVector GetPickVector(Point p)
        {
            return GetPickLine(p.X, p.Y).Direction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseDown(object sender, MouseEventArgs e)
        {
            // Takes focus so KeyDown reaches KeyCommand for the view just clicked.
            Focus();
            mouseDownPoint = e.Location;
            lastMousePoint = e.Location;
            LastButtonDown = e.Button;
            inDrag = false;
            // Or-ed in, so pressing a second button keeps the first one's flag.
            mouseLeftDown |= e.Button == MouseButtons.Left;
            mouseRightDown |= e.Button == MouseButtons.Right;
            mouseMiddleDown |= e.Button == MouseButtons.Middle;
            // The side of the splitter pressed decides the camera that this press and the
            // following moves act on.
            SetActiveView(e.X < splitPos ? CamView.NestView : CamView.PreviewView);
            // Middle pans, or rotates with Ctrl held; right rotates only in the preview; left
            // starts the MouseMessages mode. A right press in the nest view leaves activeMouseMode
            // as it was, which is Null after any earlier release.
            if (e.Button == MouseButtons.Middle)
                activeMouseMode = (ModifierKeys & Keys.Control) != 0 ? MouseMessageMode.DoRotate : MouseMessageMode.DoPan;
            else if (e.Button == MouseButtons.Right && IsCameraPreview())
                activeMouseMode = MouseMessageMode.DoRotate;
            else if (e.Button == MouseButtons.Left)
                activeMouseMode = mouseMessages;
            inMode = activeMouseMode != MouseMessageMode.Null;
            inPanning = activeMouseMode == MouseMessageMode.DoPan;
            inRotating = activeMouseMode == MouseMessageMode.DoRotate;
            // Falls back to system cursors while no custom ones are set.
            Cursor = inPanning ? (panCursor ?? Cursors.SizeAll) : inRotating ? (rotateCursor ?? Cursors.Hand) : Cursors.Default;
            mouseButtonDown?.Invoke(this, e);
        }

        public event PickVectorChangedHandler OnPickVectorChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                onPickVectorChanged += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                onPickVectorChanged -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaisePickVectorChanged()
        {
            onPickVectorChanged?.Invoke(this, EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryPan(ref Point lastPoint, MouseEventArgs e)
        {
            // The layout point under the last mouse position follows the mouse.
            BasicPoint from = GetWorldCoordinate(new BasicPoint(lastPoint));
            BasicPoint to = GetWorldCoordinate(new BasicPoint(e.Location));
            // No pan when either point has no layout-plane intersection, and lastPoint then stays
            // where it was.
            if (from == null || to == null)
                return false;
            // Moves camera and target together by the difference, so the world point under
            // lastPoint ends under the mouse: points mapping to (10,0,0) and (14,0,0) shift the
            // camera by -4 in x.
            activeCamera.MoveCameraAndTarget((float)(from.x - to.x), (float)(from.y - to.y), (float)(from.z - to.z));
            lastPoint = e.Location;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryRotate(ref BasicVector pickVector, ref Point lastPoint)
        {
            // Half a degree a pixel about the target, horizontally and vertically.
            float sign = mouseReverseRotation ? -1 : 1;
            // The angles come from the offset between lastMousePoint and lastPoint: 10 pixels give
            // 5 degrees, about 0.0873 radians, and MouseReverseRotation flips both signs.
            float h = Camera11.DegreeToRadian((lastMousePoint.X - lastPoint.X) * 0.5f) * sign;
            float v = Camera11.DegreeToRadian((lastMousePoint.Y - lastPoint.Y) * 0.5f) * sign;
            activeCamera.SetCameraAtAngleFromTargetDelta(h, v);
            lastPoint = lastMousePoint;
            // The pick vector is recomputed after the camera has turned and handed back through
            // the ref argument.
            pickVector = GetPickVector(lastPoint);
            return true;
        }

        public event CameraModifiedHandler OnCameraModified
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                onCameraModified += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                onCameraModified -= value;
            }
        }

        /// <summary>
        /// Invalidate queues a repaint, so each camera change reaches the screen on the next Paint
        /// rather than at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseCameraModified()
        {
            cameraModified = true;
            onCameraModified?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        /// <summary>
        /// Returns true when the camera moved, which makes MouseMove raise OnCameraModified; any
        /// other mode returns false and moves nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HandleMouseMode(MouseEventArgs e, ref BasicVector pickVector, ref Point lastPoint)
        {
            switch (activeMouseMode)
            {
                case MouseMessageMode.DoPan:
                    return TryPan(ref lastPoint, e);
                case MouseMessageMode.DoRotate:
                    // Rotation reads lastMousePoint, so it is set to the new position before
                    // TryRotate runs.
                    lastMousePoint = e.Location;
                    return TryRotate(ref pickVector, ref lastPoint);
                case MouseMessageMode.DoZoom:
                    HandleZoom(e);
                    // The zoom delta is taken against lastMousePoint before lastPoint advances.
                    lastPoint = e.Location;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 10 pixels down gives 1.01^10 ≈ 1.105, and 10 pixels up gives about 0.905.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleZoom(MouseEventArgs e)
        {
            // Dragging up zooms in, one percent a pixel.
            activeCamera.Zoom((float)Math.Pow(1.01, e.Y - lastMousePoint.Y));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseUp(object sender, MouseEventArgs e)
        {
            // The mode is saved before being reset, to decide below whether this release ends a
            // window selection.
            MouseMessageMode mode = activeMouseMode;
            // Only the released button's flag clears; others still held stay set.
            mouseLeftDown &= e.Button != MouseButtons.Left;
            mouseRightDown &= e.Button != MouseButtons.Right;
            mouseMiddleDown &= e.Button != MouseButtons.Middle;
            activeMouseMode = MouseMessageMode.Null;
            inMode = inPanning = inRotating = false;
            Cursor = Cursors.Default;
            lastMousePoint = e.Location;
            // Only a left release outside a camera mode can select, and the rectangle is
            // normalized whatever the drag direction: press (300,200) and release (100,250) give
            // left 100, top 200, right 300, bottom 250.
            if (e.Button == MouseButtons.Left && (mode == MouseMessageMode.Null || mode == MouseMessageMode.PassToParent))
            {
                if (inDrag)
                    windowSelect?.Invoke(this, Rectangle.FromLTRB(Math.Min(mouseDownPoint.X, e.X), Math.Min(mouseDownPoint.Y, e.Y), Math.Max(mouseDownPoint.X, e.X), Math.Max(mouseDownPoint.Y, e.Y)));
            }
            inDrag = false;
            mouseButtonUp?.Invoke(this, e);
        }

        /// <summary>
        /// Offset from the press point to the last recorded position; after a release it spans the
        /// whole drag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Size MouseDownDelta()
        {
            return new Size(lastMousePoint.X - mouseDownPoint.X, lastMousePoint.Y - mouseDownPoint.Y);
        }

        public MouseButtons LastButtonDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return lastButtonDown;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                lastButtonDown = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseWheel(object sender, MouseEventArgs e)
        {
            // A notch zooms by a tenth about the point under the cursor; forward zooms in unless
            // MouseZoomPlusForward turns it round.
            int delta = mouseZoomPlusForward ? -e.Delta : e.Delta;
            // 120 is one wheel notch: delta 120 gives (1/0.9)^1 ≈ 1.111, -120 gives 0.9, and 240
            // gives about 1.235. The point is made relative to the active viewport's origin.
            activeCamera.ZoomOnScreenPoint((float)Math.Pow(1 / 0.9, delta / 120.0), e.X - activeCamera.Viewport.X, e.Y - activeCamera.Viewport.Y);
            RaiseCameraModified();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseEnter(object sender, EventArgs e)
        {
            mouseEnterD3D?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseLeave(object sender, EventArgs e)
        {
            mouseLeaveD3D?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mouseDoubleClicked?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_KeyPress(object sender, KeyPressEventArgs e)
        {
            return;
        }

        /// <summary>
        /// Every key goes to KeyCommand, which subclasses can override.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_KeyDown(object sender, KeyEventArgs e)
        {
            KeyCommand(e.KeyCode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_KeyUp(object sender, KeyEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void KeyCommand(Keys code)
        {
            // The arrow keys pan by a tenth of the view, plus and minus zoom about the target.
            Viewport v = activeCamera.Viewport;
            // Passes the viewport size for the pan step and two callbacks: ForcePan for pans, and
            // a zoom about the target that also raises OnCameraModified.
            D3DView.KeyCommand(code, v.Width, v.Height, ForcePan, scale =>
            {
                activeCamera.Zoom(scale);
                RaiseCameraModified();
            });
        }

        /// <summary>
        /// Pans as if the mouse were dragged from the viewport's centre to the centre minus p: in
        /// an 800 by 600 viewport at the origin, p = (50,0) drags from (400,300) to (350,300). The
        /// moved centre is discarded, and the camera change is announced even when TryPan found no
        /// intersection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ForcePan(Point p)
        {
            Viewport v = activeCamera.Viewport;
            Point center = new Point(v.X + v.Width / 2, v.Y + v.Height / 2);
            TryPan(ref center, new MouseEventArgs(MouseButtons.None, 0, center.X - p.X, center.Y - p.Y, 0));
            RaiseCameraModified();
        }

        /// <summary>
        /// The whole client area in RECT form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RECT GetValidateRect()
        {
            return new RECT { left = 0, top = 0, right = ClientSize.Width, bottom = ClientSize.Height };
        }

        /// <summary>
        /// Every message passes through D3DWndProc, which raises the view's events and then calls
        /// the base handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            D3DWndProc(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResizeBuffers()
        {
            // The targets are let go, the swap chain takes the new size, and the targets are made
            // again.
            if (swapChain == null)
                return;
            // Unbinding and disposing every view of the back buffer first is required, because a
            // swap chain refuses to resize while references to its buffers remain.
            deviceContext.OutputMerger.SetTargets((DepthStencilView)null, (RenderTargetView)null);
            renderTargetView?.Dispose();
            depthStencilView?.Dispose();
            backBuffer?.Dispose();
            depthBuffer?.Dispose();
            // One buffer as at creation, and Format.Unknown keeps the existing format; the size is
            // clamped to at least 1.
            swapChain.ResizeBuffers(1, Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height), Format.Unknown, SwapChainFlags.None);
            CreateRenderTargets();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private bool IsDeviceReady()
        {
            return device != null && deviceContext != null && !deviceLost;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetPreviewSnapshot(SnapshotProgress progress, bool lowRes)
        {
            return GetSnapshot(previewCam, GetPreviewViewport(), true, progress, lowRes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetNestSnapshot(SnapshotProgress progress, bool lowRes)
        {
            return GetSnapshot(nestCam, GetNestViewport(), false, progress, lowRes);
        }

        /// <summary>
        /// A view drawn at its viewport's size (lowRes) or twice it, as tiles: each tile is drawn
        /// through the camera's tile into a render target of the viewport's size, read back and
        /// copied into its place, reporting the percent done after each. Without a device, or
        /// while another snapshot is taken, there is none (null).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap GetSnapshot(Camera11 camera, Viewport viewport, bool preview, SnapshotProgress progress, bool lowRes)
        {
            // A zero-sized viewport, such as the hidden preview at the default split, also gives
            // null.
            if (!IsDeviceReady() || snapshotInProgress || viewport.Width <= 0 || viewport.Height <= 0)
                return null;
            // Full resolution splits each axis in two: a 400 by 300 preview gives an 800 by 600
            // bitmap from four 400 by 300 tiles placed at (0,0), (400,0), (0,300) and (400,300).
            int splits = lowRes ? 1 : 2;
            // Tiles draw at the origin of the offscreen target, which is exactly one viewport in
            // size.
            Viewport tileViewport = new Viewport(0, 0, viewport.Width, viewport.Height, 0, 1);
            // BGRA byte order matches the memory layout of a 32bpp ARGB bitmap, so CopyToSnapshot
            // copies rows without reordering channels.
            Texture2DDescription description = new Texture2DDescription
            {
                Width = viewport.Width,
                Height = viewport.Height,
                MipLevels = 1,
                ArraySize = 1,
                Format = Format.B8G8R8A8_UNorm,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                BindFlags = BindFlags.RenderTarget,
                CpuAccessFlags = CpuAccessFlags.None,
                OptionFlags = ResourceOptionFlags.None
            };
            // A CPU-readable copy target: staging usage with read access and no bind flags, as
            // mapping for reading requires.
            Texture2DDescription stagingDescription = description;
            stagingDescription.Usage = ResourceUsage.Staging;
            stagingDescription.BindFlags = BindFlags.None;
            stagingDescription.CpuAccessFlags = CpuAccessFlags.Read;
            // A depth buffer the same size as the offscreen target.
            Texture2DDescription depthDescription = description;
            depthDescription.Format = Format.D24_UNorm_S8_UInt;
            depthDescription.BindFlags = BindFlags.DepthStencil;
            // Set before any work, so a re-entrant call returns null.
            snapshotInProgress = true;
            snapshotProgress = progress;
            snapshotBitmap = new Bitmap(viewport.Width * splits, viewport.Height * splits, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // The screen's depth view is saved, to be restored after the offscreen draws.
            DepthStencilView screenDepth = depthStencilView;
            lock (renderLock)
            {
                using (Texture2D target = new Texture2D(device, description))
                using (Texture2D staging = new Texture2D(device, stagingDescription))
                using (Texture2D depth = new Texture2D(device, depthDescription))
                using (RenderTargetView targetView = new RenderTargetView(device, target))
                using (DepthStencilView depthView = new DepthStencilView(device, depth))
                {
                    // Swapping the fields makes StartRender bind the offscreen target and depth,
                    // and makes StopRender skip Present, since the bound target is no longer the
                    // screen's.
                    renderTargetView = targetView;
                    depthStencilView = depthView;
                    for (int y = 0; y < splits; y++)
                        for (int x = 0; x < splits; x++)
                        {
                            // The camera's tile for column x and row y of splits by splits, drawn
                            // into the same offscreen target each time.
                            Camera11 tile = camera.GetTile(x, y, splits);
                            tile.Viewport = tileViewport;
                            StartRender();
                            // The preview gets its plain colour and the nest view its usual
                            // background, gradient included.
                            if (preview)
                                ClearViewport(tileViewport, previewViewBackColor);
                            else
                                DrawBackground(tileViewport);
                            ApplyCamera(tile, true);
                            RenderScene();
                            StopRender();
                            // The finished tile is copied to the staging texture so the CPU can
                            // read it.
                            deviceContext.CopyResource(target, staging);
                            CopyToSnapshot(staging, x * viewport.Width, y * viewport.Height, viewport.Width, viewport.Height);
                            // Percent done after each tile: 25, 50, 75 and 100 with two splits,
                            // and a single 100 with lowRes.
                            snapshotProgress?.Invoke((uint)(100 * (y * splits + x + 1) / (splits * splits)));
                        }
                    // The screen targets are restored and rebound before the using blocks dispose
                    // the offscreen ones.
                    renderTargetView = screenTargetView;
                    depthStencilView = screenDepth;
                    renderCamera = null;
                    deviceContext.OutputMerger.SetTargets(depthStencilView, renderTargetView);
                }
            }
            // The field is cleared and the guard lowered; the caller owns the returned bitmap.
            Bitmap snapshot = snapshotBitmap;
            snapshotBitmap = null;
            snapshotInProgress = false;
            return snapshot;
        }

        /// <summary>
        /// Copies a width by height staging texture (BGRA, as the bitmap keeps it) row by row to
        /// (x, y) of the snapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyToSnapshot(Texture2D staging, int x, int y, int width, int height)
        {
            // Map exposes the tile with the GPU's row pitch, which can be wider than width × 4, so
            // each row is copied separately between the two pitches.
            DataBox box = deviceContext.MapSubresource(staging, 0, MapMode.Read, SharpDX.Direct3D11.MapFlags.None);
            System.Drawing.Imaging.BitmapData data = snapshotBitmap.LockBits(new Rectangle(x, y, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            for (int row = 0; row < height; row++)
                Utilities.CopyMemory(data.Scan0 + row * data.Stride, box.DataPointer + row * box.RowPitch, width * 4);
            // Unlocked and unmapped before the next tile reuses the staging texture.
            snapshotBitmap.UnlockBits(data);
            deviceContext.UnmapSubresource(staging, 0);
        }

        /// <summary>
        /// The colour every line and triangle call without per-vertex colours draws in;
        /// WarningBackgroundColor reads and writes the same value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor(Color c)
        {
            drawColor = c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRender()
        {
            // Drawing goes to the view's own targets until StopRender.
            if (!IsDeviceReady())
                return;
            deviceContext.OutputMerger.SetTargets(depthStencilView, renderTargetView);
            renderStarted = true;
        }

        /// <summary>
        /// Only the swap chain's own target is presented, waiting for one vertical blank; offscreen
        /// snapshot tiles just end. A StopRender without a StartRender does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopRender()
        {
            if (!renderStarted)
                return;
            renderStarted = false;
            if (renderTargetView == screenTargetView)
                swapChain.Present(1, PresentFlags.None);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ForceInvalidate()
        {
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FenreLor.InteractionFlags GetInteractionFlags()
        {
            // The mouse buttons held and the modifier keys, as the pick handlers read them.
            FenreLor.InteractionFlags flags = FenreLor.InteractionFlags.None;
            if (mouseLeftDown) flags |= FenreLor.InteractionFlags.NormalDrag;
            if (mouseRightDown) flags |= FenreLor.InteractionFlags.SecondaryDrag;
            if (mouseMiddleDown) flags |= FenreLor.InteractionFlags.TertiaryDrag;
            if ((ModifierKeys & Keys.Control) != 0) flags |= FenreLor.InteractionFlags.ControlStyle;
            if ((ModifierKeys & Keys.Shift) != 0) flags |= FenreLor.InteractionFlags.ShiftStyle;
            if ((ModifierKeys & Keys.Alt) != 0) flags |= FenreLor.InteractionFlags.AlternateStyle;
            return flags;
        }

        /// <summary>
        /// Explicit interface member: the text's screen rectangle, the same placement the text
        /// Render call draws at.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Rectangle IGeometryRenderer.GetRenderedStringRect(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            return GetStringRect(location, s, font, color, anchor);
        }

        /// <summary>
        /// Disposing components disposes the tooltip and the timer; the Direct3D objects are freed
        /// after them, and only on the disposing path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                ReleaseResources();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The bounding-box geometry goes first, then the device and everything made from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseResources()
        {
            boundingBoxGeometry?.Dispose();
            boundingBoxGeometry = null;
            ReleaseDevice();
        }

        /// <summary>
        /// SharpDX multiplies row vectors, so world comes first, then view, then projection;
        /// renderCamera is set during a frame, and outside one the active camera is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private BasicMatrix GetWorldViewProjection()
        {
            Camera11 camera = renderCamera ?? activeCamera;
            return ToBasicMatrix(ToMatrix(worldMatrix) * camera.GetViewMatrix() * camera.GetProjectionMatrix());
        }

        public InputLayout LayoutColored
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return layoutColored;
            }
        }

        public InputLayout LayoutTextured
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return layoutTextured;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private BasicMatrix GetTextureTransform()
        {
            return textureMatrix;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix TextureMatrix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return textureMatrix;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                textureMatrix = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix WorldMatrix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return worldMatrix;
            }
            // Setting it during a frame re-uploads the combined matrix at once.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                worldMatrix = value;
                ApplyTransforms();
            }
        }

        /// <summary>
        /// Read from the active camera and converted to BasicMatrix.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix ViewMatrix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ToBasicMatrix(activeCamera.GetViewMatrix());
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix ProjectionMatrix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ToBasicMatrix(activeCamera.GetProjectionMatrix());
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        /// <summary>
        /// On only when enabled and not temporarily disabled; UpdateLightBuffer sends this as the
        /// light's w.
        /// </summary>
        public bool LightingEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return lightingEnabled && !tempLightingDisabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lightingEnabled = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TempDisableLighting(bool disable)
        {
            tempLightingDisabled = disable;
        }

        public Device Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return device;
            }
        }

        /// <summary>
        /// Every draw passes through this check: no device ready, no open frame, a hidden control
        /// or an empty client area all mean nothing is drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanRender()
        {
            return IsDeviceReady() && renderStarted && Visible && ClientSize.Width > 0 && ClientSize.Height > 0;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<RenderedGeometry> AutoDraw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return autoDraw;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                autoDraw = value;
            }
        }

        public float DrawThickness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return drawThickness;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                drawThickness = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateConstantBuffer(bool force = false)
        {
            // The shaders read one matrix: the world-view-projection of the camera being drawn
            // (none in screen space), transposed to columns.
            if (!IsDeviceReady())
                return;
            Matrix worldViewProjection = screenSpace ? Matrix.Identity : Matrix.Transpose(ToMatrix(GetWorldViewProjection()));
            // Skipped when nothing changed, unless the call is forced or no buffer exists yet.
            if (!force && constantBuffer != null && worldViewProjection == lastWorldViewProjection)
                return;
            if (constantBuffer == null)
                constantBuffer = new Buffer(device, Utilities.SizeOf<Matrix>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            deviceContext.UpdateSubresource(ref worldViewProjection, constantBuffer);
            // Bound to vertex-shader slot 0 on each upload.
            deviceContext.VertexShader.SetConstantBuffer(0, constantBuffer);
            lastWorldViewProjection = worldViewProjection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLightBuffer()
        {
            // The light shines along the view; w says whether lighting is on.
            if (!IsDeviceReady())
                return;
            BasicVector z = GetScreenZAxis();
            // z is the camera's view direction from the third view-matrix column; w carries 1 for
            // lit and 0 for unlit.
            Vector4 light = new Vector4((float)z.x, (float)z.y, (float)z.z, LightingEnabled ? 1 : 0);
            if (lightBuffer == null)
                lightBuffer = new Buffer(device, Utilities.SizeOf<Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            deviceContext.UpdateSubresource(ref light, lightBuffer);
            deviceContext.PixelShader.SetConstantBuffer(1, lightBuffer);
        }

        public bool DisableRenderModeChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return disableRenderModeChange;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                disableRenderModeChange = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRenderTextures()
        {
            // The textured shaders and layout, unless they are set already.
            SetTextureShaders();
        }

        /// <summary>
        /// While DisableRenderModeChange is set only a forced call switches shaders, so the shaders
        /// in place stay there across draws that would otherwise select the colour set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRenderColor(bool force = false)
        {
            if (disableRenderModeChange && !force)
                return;
            SetColorShaders();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRenderConstantColor(bool force = false)
        {
            if (disableRenderModeChange && !force)
                return;
            SetConstantColorShaders();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RenderPlan MainRender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mainRender;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mainRender = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RenderPlan TempRender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return tempRender;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tempRender = value;
            }
        }

        /// <summary>
        /// A null plan draws nothing; geometry draws in list order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteRenderPlan(RenderPlan plan)
        {
            if (plan == null)
                return;
            foreach (RenderedGeometry geometry in plan.Geometry)
                geometry.Render();
        }

        /// <summary>
        /// Input layout, vertex shader and pixel shader are switched together, since the layout
        /// must match the vertex format the shader reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetColorShaders()
        {
            if (deviceContext == null)
                return;
            deviceContext.InputAssembler.InputLayout = layoutColored;
            deviceContext.VertexShader.Set(colorVertexShader);
            deviceContext.PixelShader.Set(colorPixelShader);
            shaderMode = ShaderMode.Color;
        }

        /// <summary>
        /// Also binds the sampler to slot 0 for the texture the pixel shader samples.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTextureShaders(bool force = false)
        {
            if (deviceContext == null)
                return;
            deviceContext.InputAssembler.InputLayout = layoutTextured;
            deviceContext.VertexShader.Set(textureVertexShader);
            deviceContext.PixelShader.Set(texturePixelShader);
            deviceContext.PixelShader.SetSampler(0, samplerState);
            shaderMode = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetConstantColorShaders()
        {
            if (deviceContext == null)
                return;
            deviceContext.InputAssembler.InputLayout = layoutConstantColor;
            deviceContext.VertexShader.Set(constantColorVertexShader);
            deviceContext.PixelShader.Set(constantColorPixelShader);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTransforms()
        {
            // The device takes the world matrix as it changes.
            if (renderStarted)
                UpdateConstantBuffer();
        }

        /// <summary>
        /// Pushes a copy, so later multiplications of the current matrix leave the saved one
        /// intact. Pairs with PopWorldMatrix; popping an empty stack throws
        /// InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PushWorldMatrix()
        {
            worldMatrixStack.Push(new BasicMatrix(worldMatrix));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopWorldMatrix()
        {
            // The restored matrix is re-uploaded during a frame, so the next draw uses it.
            worldMatrix = worldMatrixStack.Pop();
            ApplyTransforms();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PushTextureMatrix()
        {
            textureMatrixStack.Push(new BasicMatrix(textureMatrix));
        }

        /// <summary>
        /// Same pairing as the world stack, without an upload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopTextureMatrix()
        {
            textureMatrix = textureMatrixStack.Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Matrix ToMatrix(BasicMatrix m)
        {
            return ToMatrixByRef(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Matrix ToMatrixByRef(ref BasicMatrix m)
        {
            // A BasicMatrix (column vectors) as a SharpDX matrix (row vectors): its transpose.
            Matrix result = new Matrix();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    result[r, c] = (float)m[c, r];
            return result;
        }

        /// <summary>
        /// The reverse transpose, so ToBasicMatrix(ToMatrix(m)) gives back m's values as floats.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BasicMatrix ToBasicMatrix(Matrix m)
        {
            BasicMatrix result = new BasicMatrix();
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    result[r, c] = m[c, r];
            return result;
        }

        /// <summary>
        /// Replaces the world matrix with the product and re-uploads it during a frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultWorldMatrix(ref BasicMatrix m)
        {
            worldMatrix = worldMatrix * m;
            ApplyTransforms();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultTextureMatrix(ref BasicMatrix m)
        {
            textureMatrix = textureMatrix * m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadTexture(TextureHandle handle)
        {
            // Later textured triangles sample the handle's texture.
            if (handle is Textures.D3DTextureHandle texture && texture.IsReady() && deviceContext != null)
                deviceContext.PixelShader.SetShaderResource(0, texture.View);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PreloadLargeTexture(GenericLargeTexture texture)
        {
            // The texture is kept until UnloadTextures; preloading it again only makes it the last.
            if (largeTextures == null)
                largeTextures = new List<GenericLargeTexture>();
            // Contains uses the list's equality, so the same object preloaded twice is stored
            // once.
            if (!largeTextures.Contains(texture))
                largeTextures.Add(texture);
            currentLargeTexture = texture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextureHandle BuildTexture(Imaging.EditableBitmap texture, float texelSize)
        {
            // The bitmap as a texture on the device, texelSize world units a pixel; without a
            // device the handle keeps only the bitmap.
            Textures.D3DTextureHandle handle = new Textures.D3DTextureHandle(texture, texelSize);
            if (IsDeviceReady())
                handle.Create(device);
            return handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(TexturedTriangle t)
        {
            return Render(new List<TexturedTriangle> { t });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(BoundingBox boundingBox)
        {
            RenderBoundingBox(boundingBox, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<TexturedTriangle> t)
        {
            // The triangles with their u,v drawn with the texture shaders; false without a device
            // ready to render.
            PositionTextured11[] vertices = new PositionTextured11[t.Count * 3];
            // Three vertices per triangle in p0, p1, p2 order: two triangles fill six slots.
            for (int i = 0; i < t.Count; i++)
            {
                vertices[3 * i] = TexturedVertex(t[i].p0);
                vertices[3 * i + 1] = TexturedVertex(t[i].p1);
                vertices[3 * i + 2] = TexturedVertex(t[i].p2);
            }
            // While geometry is being built the triangles are collected and the call reports
            // success, with or without a device.
            if (buildingGeometry != null)
            {
                foreach (TexturedTriangle triangle in t)
                    AddTexturedTriangle(triangle);
                return true;
            }
            if (!CanRender() || vertices.Length == 0)
                return false;
            // Textured shaders first, then the world-view-projection, before the vertices are
            // uploaded.
            StartRenderTextures();
            ApplyTransforms();
            // The old buffer is disposed before a new one sized to these vertices replaces it.
            vertexBuffer?.Dispose();
            vertexBuffer = Buffer.Create(device, BindFlags.VertexBuffer, vertices);
            deviceContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            // Slot 0, with the stride of one textured vertex and no offset.
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, PositionTextured11.Stride, 0));
            deviceContext.Draw(vertices.Length, 0);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static PositionTextured11 TexturedVertex(TexturedPoint p)
        {
            return new PositionTextured11((float)p.p.x, (float)p.p.y, (float)p.p.z, (float)p.u, (float)p.v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSubtexture(int textureIndex)
        {
            currentSubtexture = textureIndex;
        }

        /// <summary>
        /// Records the index, then draws as Render(t).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(int textureIndex, TexturedTriangle t)
        {
            SetSubtexture(textureIndex);
            return Render(t);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderBoundingBox(BoundingBox boundingBox, bool solid)
        {
            // The box's rectangle at its lower z: filled as two triangles, or its outline.
            BasicPoint a = boundingBox.min, c = new BasicPoint(boundingBox.max.x, boundingBox.max.y, boundingBox.min.z);
            BasicPoint b = new BasicPoint(c.x, a.y, a.z), d = new BasicPoint(a.x, c.y, a.z);
            // The outline goes through the polygon overload, which closes d back to a.
            if (solid)
                Render(new List<BasicTriangle> { new BasicTriangle(a, b, c), new BasicTriangle(a, c, d) });
            else
                Render(new List<BasicPoint> { a, b, c, d });
        }

        /// <summary>
        /// Every triangle takes the current draw colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicTriangle> triangles)
        {
            PositionColored11[] vertices = new PositionColored11[triangles.Count * 3];
            for (int i = 0; i < triangles.Count; i++)
            {
                vertices[3 * i] = Vertex(triangles[i].p0, drawColor);
                vertices[3 * i + 1] = Vertex(triangles[i].p1, drawColor);
                vertices[3 * i + 2] = Vertex(triangles[i].p2, drawColor);
            }
            return DrawColored(PrimitiveTopology.TriangleList, vertices);
        }

        /// <summary>
        /// Each vertex may take its own colour; any left unset uses the draw colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicTriangle t, Color? p0 = null, Color? p1 = null, Color? p2 = null)
        {
            return DrawColored(PrimitiveTopology.TriangleList, new[] { Vertex(t.p0, p0 ?? drawColor), Vertex(t.p1, p1 ?? drawColor), Vertex(t.p2, p2 ?? drawColor) });
        }

        /// <summary>
        /// Colours come from each vertex rather than the draw colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<ColoredTriangle> triangles)
        {
            PositionColored11[] vertices = new PositionColored11[triangles.Count * 3];
            for (int i = 0; i < triangles.Count; i++)
            {
                vertices[3 * i] = Vertex(triangles[i].p0.p, triangles[i].p0.c);
                vertices[3 * i + 1] = Vertex(triangles[i].p1.p, triangles[i].p1.c);
                vertices[3 * i + 2] = Vertex(triangles[i].p2.p, triangles[i].p2.c);
            }
            return DrawColored(PrimitiveTopology.TriangleList, vertices);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetStringRect(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            // Where the text lands on screen: its measured box placed at the location's screen point
            // by the anchor.
            Size size = TextRenderer.MeasureText(s, font);
            BasicVector at = activeCamera.GetScreenCoordinate((float)location.x, (float)location.y, (float)location.z);
            // Left anchors start at the point, right ones end there and centred ones straddle it,
            // and rows work the same with upper, lower and centre: a 60 by 14 text at (200,100)
            // anchored CenterRight gives x 140 and y 93.
            int x = anchor == TextAnchor.LowerLeft || anchor == TextAnchor.UpperLeft || anchor == TextAnchor.CenterLeft ? (int)at.x
                : anchor == TextAnchor.LowerRight || anchor == TextAnchor.UpperRight || anchor == TextAnchor.CenterRight ? (int)at.x - size.Width
                : (int)at.x - size.Width / 2;
            int y = anchor == TextAnchor.UpperLeft || anchor == TextAnchor.UpperCenter || anchor == TextAnchor.UpperRight ? (int)at.y
                : anchor == TextAnchor.LowerLeft || anchor == TextAnchor.LowerCenter || anchor == TextAnchor.LowerRight ? (int)at.y - size.Height
                : (int)at.y - size.Height / 2;
            return new Rectangle(x, y, size.Width, size.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            // The text is drawn into a bitmap of its measured size, made a texture and drawn over
            // its screen rectangle under no camera; nothing without a device ready, and text is
            // not collected into built geometry.
            if (!CanRender() || buildingGeometry != null || string.IsNullOrEmpty(s))
                return;
            // Measured and placed as GetRenderedStringRect reports.
            Rectangle rect = GetStringRect(location, s, font, color, anchor);
            Imaging.EditableBitmap text = new Imaging.EditableBitmap(rect.Width, rect.Height);
            using (Graphics g = Graphics.FromImage(text.Bitmap))
            {
                // A transparent clear, so only the glyphs cover the scene.
                g.Clear(Color.Transparent);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                using (SolidBrush brush = new SolidBrush(color))
                    g.DrawString(s, font, brush, 0, 0);
            }
            // One world unit per texel; the using disposes the texture after the draw.
            using (Textures.D3DTextureHandle texture = (Textures.D3DTextureHandle)BuildTexture(text, 1))
            {
                float w = ClientSize.Width, h = ClientSize.Height;
                // Pixel rectangle to clip space over the whole client area, with y flipped: left
                // 140 of 800 gives -0.65, and top 93 of 600 gives 1 - 186/600 = 0.69.
                BasicPoint topLeft = new BasicPoint(2f * rect.Left / w - 1, 1 - 2f * rect.Top / h), bottomRight = new BasicPoint(2f * rect.Right / w - 1, 1 - 2f * rect.Bottom / h);
                // u and v run from 0 to 1 between the top-left and bottom-right corners, matching
                // the bitmap's row order.
                TexturedPoint a = new TexturedPoint(topLeft, 0, 0), b = new TexturedPoint(new BasicPoint(bottomRight.x, topLeft.y), 1, 0);
                TexturedPoint c = new TexturedPoint(bottomRight, 1, 1), d = new TexturedPoint(new BasicPoint(topLeft.x, bottomRight.y), 0, 1);
                // The full client viewport, since the clip coordinates above span the whole
                // control, not one view.
                deviceContext.Rasterizer.SetViewport(0, 0, ClientSize.Width, ClientSize.Height);
                screenSpace = true;
                UpdateConstantBuffer(true);
                StartRenderTextures();
                LoadTexture(texture);
                // Two triangles, a-b-d and b-c-d, cover the rectangle.
                Render(new List<TexturedTriangle> { new TexturedTriangle(a, b, d), new TexturedTriangle(b, c, d) });
                screenSpace = false;
                // Restores the camera that was drawing, or the active one, with its viewport and
                // matrix.
                ApplyCamera(renderCamera ?? activeCamera, true);
            }
        }

        /// <summary>
        /// Every point is tried even after one fails; the result is true only if all drew, and true
        /// for an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicPoint> points, float size, Styles.PointStyle style)
        {
            bool drawn = true;
            foreach (BasicPoint p in points)
                drawn &= Render(p, size, style);
            return drawn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicPoint p, float size, Styles.PointStyle style)
        {
            // size is in pixels, so the mark keeps its size on screen as the view zooms.
            return D3DView.RenderPointMark(this, p, size * GetPixelSize() / 2, style);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginBuildRenderedGeometry()
        {
            // Lines and triangles drawn from here on are collected, to be drawn later under the
            // world matrix current now.
            buildingGeometry = new D3D11RenderedGeometry(this);
            // A copy, so later changes to the current world matrix don't move the collected
            // geometry.
            buildingGeometry.WorldTransform = new BasicMatrix(worldMatrix);
        }

        /// <summary>
        /// Must follow BeginBuildRenderedGeometry. Collection stops before Commit, so calls made
        /// afterwards draw again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry EndBuildRenderedGeometry()
        {
            D3D11RenderedGeometry geometry = buildingGeometry;
            buildingGeometry = null;
            geometry.Commit();
            return geometry;
        }

        /// <summary>
        /// A view draws at once, out of no shared buffer: it has no sub-render to give.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISubRender GetSubRender()
        {
            return null;
        }

        /// <summary>
        /// A line from location to location + v.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicPoint location, BasicVector v)
        {
            return Render(new BasicLine(location, location + v));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicLine l)
        {
            return DrawColored(PrimitiveTopology.LineList, new[] { Vertex(l.Start, drawColor), Vertex(l.End, drawColor) });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicArc a)
        {
            return RenderGeometry(a);
        }

        /// <summary>
        /// Fewer than two points draw nothing. Each point joins the next and the last wraps to the
        /// first: three points give three sides, and two give the same segment twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicPoint> polygon)
        {
            if (polygon.Count < 2)
                return false;
            List<BasicLine> sides = new List<BasicLine>();
            for (int i = 0; i < polygon.Count; i++)
                sides.Add(new BasicLine(polygon[i], polygon[(i + 1) % polygon.Count]));
            return Render(sides);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicLine> lineList)
        {
            PositionColored11[] vertices = new PositionColored11[lineList.Count * 2];
            for (int i = 0; i < lineList.Count; i++)
            {
                vertices[2 * i] = Vertex(lineList[i].Start, drawColor);
                vertices[2 * i + 1] = Vertex(lineList[i].End, drawColor);
            }
            return DrawColored(PrimitiveTopology.LineList, vertices);
        }

        /// <summary>
        /// Lines draw directly; any other geometry is sampled along its parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(IBasicGeometry e)
        {
            return e is BasicLine line ? Render(line) : RenderGeometry(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RenderGeometry(IBasicGeometry geometry)
        {
            // Drawn as a polyline through 32 steps of its parameter.
            PositionColored11[] vertices = new PositionColored11[33];
            // 33 samples, t = 0, 1/32, …, 1, so both ends are included and the strip has 32
            // segments.
            for (int i = 0; i <= 32; i++)
                vertices[i] = Vertex(geometry.ParametricPoint(new GarviZo.Unit.TParameter(i / 32.0)), drawColor);
            return DrawColored(PrimitiveTopology.LineStrip, vertices);
        }

        /// <summary>
        /// Turns a draw back into geometry: triangle lists in threes, line strips by consecutive
        /// pairs, and other topologies by separate pairs. Each piece takes its first vertex's
        /// colour, and trailing vertices that don't fill a piece are dropped, so 33 strip vertices
        /// give 32 lines and 4 list vertices give 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CollectColored(RenderedGeometry geometry, PrimitiveTopology topology, PositionColored11[] vertices)
        {
            if (topology == PrimitiveTopology.TriangleList)
            {
                for (int i = 0; i + 2 < vertices.Length; i += 3)
                    geometry.AddTriangle(new BasicTriangle(Point(vertices[i]), Point(vertices[i + 1]), Point(vertices[i + 2])), ColorOf(vertices[i]));
                return;
            }
            int step = topology == PrimitiveTopology.LineStrip ? 1 : 2;
            for (int i = 0; i + 1 < vertices.Length; i += step)
                geometry.AddLine(new BasicLine(Point(vertices[i]), Point(vertices[i + 1])), ColorOf(vertices[i]));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BasicPoint Point(PositionColored11 v)
        {
            return new BasicPoint(v.X, v.Y, v.Z);
        }

        /// <summary>
        /// Channels are read as fractions and scaled back to 0–255 with rounding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Color ColorOf(PositionColored11 v)
        {
            return Color.FromArgb((int)Math.Round(v.A * 255), (int)Math.Round(v.R * 255), (int)Math.Round(v.G * 255), (int)Math.Round(v.B * 255));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static PositionColored11 Vertex(BasicPoint p, Color color)
        {
            return new PositionColored11((float)p.x, (float)p.y, (float)p.z, color);
        }

        /// <summary>
        /// Draws the vertices with the colour shaders; false without a device ready to render.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DrawColored(PrimitiveTopology topology, PositionColored11[] vertices)
        {
            // Building geometry takes precedence: the vertices are collected and never drawn, even
            // without a device.
            if (buildingGeometry != null)
            {
                CollectColored(buildingGeometry, topology, vertices);
                return true;
            }
            if (!CanRender() || vertices.Length == 0)
                return false;
            // Respects DisableRenderModeChange, so pinned shaders stay in place.
            StartRenderColor();
            ApplyTransforms();
            vertexBuffer?.Dispose();
            vertexBuffer = Buffer.Create(device, BindFlags.VertexBuffer, vertices);
            deviceContext.InputAssembler.PrimitiveTopology = topology;
            deviceContext.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, PositionColored11.Stride, 0));
            deviceContext.Draw(vertices.Length, 0);
            return true;
        }

        /// <summary>
        /// These events are raised from window messages in D3DWndProc and from HandleResize; each
        /// matching private On method raises its event only if there are listeners.
        /// </summary>
        public event EventHandler<EventArgs> AppActivated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                appActivated += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                appActivated -= value;
            }
        }

        public event EventHandler<EventArgs> AppDeactivated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                appDeactivated += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                appDeactivated -= value;
            }
        }

        public event EventHandler<EventArgs> MonitorChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                monitorChanged += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                monitorChanged -= value;
            }
        }

        public event EventHandler<EventArgs> PauseRendering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                pauseRendering += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                pauseRendering -= value;
            }
        }

        public event EventHandler<EventArgs> ResumeRendering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                resumeRendering += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                resumeRendering -= value;
            }
        }

        public event EventHandler<CancelEventArgs> Screensaver
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                screensaver += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                screensaver -= value;
            }
        }

        public event EventHandler<EventArgs> SystemResume
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                systemResume += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                systemResume -= value;
            }
        }

        public event EventHandler<EventArgs> SystemSuspend
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                systemSuspend += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                systemSuspend -= value;
            }
        }

        public event EventHandler<EventArgs> UserResized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                userResized += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                userResized -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAppActivated(EventArgs e)
        {
            appActivated?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAppDeactivated(EventArgs e)
        {
            appDeactivated?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMonitorChanged(EventArgs e)
        {
            monitorChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Left empty so WinForms never erases the control before Paint; the Paint handler covers
        /// the whole area either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPauseRendering(EventArgs e)
        {
            pauseRendering?.Invoke(this, e);
        }

        /// <summary>
        /// Every size change repositions the splitter and cameras; the buffers wait while the frame
        /// is being dragged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            HandleResize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResumeRendering(EventArgs e)
        {
            resumeRendering?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScreensaver(CancelEventArgs e)
        {
            screensaver?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSystemResume(EventArgs e)
        {
            systemResume?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSystemSuspend(EventArgs e)
        {
            systemSuspend?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUserResized(EventArgs e)
        {
            userResized?.Invoke(this, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void D3DWndProc(ref Message m)
        {
            // The window messages behind the view's events; a screen saver a handler cancels is
            // not started. Everything goes on to the default handling.
            const int WM_SIZE = 0x0005, WM_ACTIVATEAPP = 0x001C, WM_DISPLAYCHANGE = 0x007E, WM_SYSCOMMAND = 0x0112;
            const int WM_POWERBROADCAST = 0x0218, WM_ENTERSIZEMOVE = 0x0231, WM_EXITSIZEMOVE = 0x0232;
            const int PBT_APMSUSPEND = 4, PBT_APMRESUMESUSPEND = 7, SC_SCREENSAVE = 0xF140, SC_MONITORPOWER = 0xF170;
            switch (m.Msg)
            {
                case WM_SIZE:
                    // Sizes outside a frame drag, such as minimize and maximize, are checked for
                    // window-state changes.
                    if (!inSizeMove)
                        UpdateWindowState();
                    break;
                case WM_ACTIVATEAPP:
                    // WParam is nonzero when the application is being activated and zero when it
                    // is being deactivated.
                    if (m.WParam != IntPtr.Zero)
                        OnAppActivated(EventArgs.Empty);
                    else
                        OnAppDeactivated(EventArgs.Empty);
                    break;
                case WM_DISPLAYCHANGE:
                    OnMonitorChanged(EventArgs.Empty);
                    break;
                case WM_SYSCOMMAND:
                    // The low four bits of a system command are used by the system, so they are
                    // masked before comparing.
                    int command = (int)((long)m.WParam & 0xFFF0);
                    if (command == SC_SCREENSAVE || command == SC_MONITORPOWER)
                    {
                        CancelEventArgs e = new CancelEventArgs();
                        OnScreensaver(e);
                        if (e.Cancel)
                        {
                            // Returning without the base handling, with a zero result, stops the
                            // screen saver or monitor power-off from starting.
                            m.Result = IntPtr.Zero;
                            return;
                        }
                    }
                    break;
                case WM_POWERBROADCAST:
                    // Only suspend and resume-from-suspend are reported; other power notifications
                    // pass through unreported.
                    if ((long)m.WParam == PBT_APMSUSPEND)
                        OnSystemSuspend(EventArgs.Empty);
                    else if ((long)m.WParam == PBT_APMRESUMESUSPEND)
                        OnSystemResume(EventArgs.Empty);
                    break;
                case WM_ENTERSIZEMOVE:
                    inSizeMove = true;
                    OnPauseRendering(EventArgs.Empty);
                    break;
                case WM_EXITSIZEMOVE:
                    inSizeMove = false;
                    OnResumeRendering(EventArgs.Empty);
                    // One resize when the drag ends, after HandleResize has skipped the buffers
                    // throughout it.
                    HandleResize();
                    break;
            }
            base.WndProc(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleResize()
        {
            // The splitter stays at ViewTargetPercent of the width; each camera takes its viewport's
            // shape.
            splitPos = (int)(ClientSize.Width * viewTargetPercent);
            UpdateCameras();
            // While the user drags the window's edge the buffers keep their size; they take the
            // new one when the drag ends.
            if (!inSizeMove)
                ResizeBuffers();
            // Compared before the update, so UserResized fires once per actual size change.
            if (lastClientSize != ClientSize)
                OnUserResized(EventArgs.Empty);
            lastClientSize = ClientSize;
            Invalidate();
        }

        /// <summary>
        /// Only moves into or out of Minimized raise events; other state changes are just recorded,
        /// and a control outside any form changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateWindowState()
        {
            Form form = FindForm();
            if (form == null || form.WindowState == lastWindowState)
                return;
            if (form.WindowState == FormWindowState.Minimized)
                OnPauseRendering(EventArgs.Empty);
            else if (lastWindowState == FormWindowState.Minimized)
                OnResumeRendering(EventArgs.Empty);
            lastWindowState = form.WindowState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCamera(Camera11 camera, bool force = false)
        {
            // The camera's viewport on the device and its view and projection in the shaders.
            renderCamera = camera;
            deviceContext.Rasterizer.SetViewport(camera.Viewport.X, camera.Viewport.Y, camera.Viewport.Width, camera.Viewport.Height);
            UpdateConstantBuffer(force);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTexturedTriangle(TexturedTriangle t)
        {
            buildingGeometry.AddTexturedTriangle(t);
        }

        /// <summary>
        /// Win32 RECT layout: four sequential ints giving the edges in pixels, with right and
        /// bottom exclusive.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        private enum ScreenSide
        {
            None = 0,
            Left = 3,
            Right = 4,
        }

        /// <summary>
        /// Selects the camera; SetActiveView treats anything but NestView as the preview.
        /// </summary>
        public enum CamView
        {
            NestView = 0,
            PreviewView = 1,
        }

        /// <summary>
        /// Null and PassToParent leave the camera alone and let left drags become window
        /// selections; DoPan, DoZoom and DoRotate drive the active camera while a button is held.
        /// </summary>
        public enum MouseMessageMode
        {
            Null,
            PassToParent,
            DoPan,
            DoZoom,
            DoRotate,
            DoMoveSplitter,
        }

        /// <summary>
        /// Sets where SetPreviewCamera places the eye from the centre: Top along (0,0,-1), Iso
        /// along (1,-1,-1), and Side almost along (0,-1,0).
        /// </summary>
        public enum PreviewViewCam
        {
            Top = 0,
            Iso = 1,
            Side = 2,
        }

        private enum ShaderMode
        {
            Color = 1,
        }
    }
}
