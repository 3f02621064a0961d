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
        private IContainer components;
        private Cursor panCursor;
        private Cursor rotateCursor;
        private Cursor zoomCursor;
        private Cursor splitterCursor;
        private ToolTip toolTip1;
        private bool isBasicGraphics;
        private bool showCursorHelp;
        private System.Windows.Forms.Timer contextMenuTimer;
        private bool contextMenuTimeUp;
        private string cursorHelpText;
        private bool mouseLeftDown;
        private bool mouseRightDown;
        private bool mouseMiddleDown;
        private bool inDrag;
        private bool mouseZoomPlusForward;
        private bool mouseReverseRotation;
        private bool lightingEnabled;
        private float viewTargetPercent;
        private int splitPos;
        private bool disableGradientBackground;
        private bool in3DExport;
        private float pixelSize;
        private Color colorGradientFrom;
        private Color colorGradientTo;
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
        private MouseMessageMode mouseMessages;
        private bool tempLightingDisabled;
        private float drawThickness;
        private DefaultVisibilityManager defaultVisibilityManager;
        private bool disableRenderModeChange;
        private OnRenderHandler onRender;
        private int currentSubtexture;
        private IVisibilityManager visibilityManager;
        private BasicPoint boundingSphereCenter;
        private double boundingSphereRadius;
        private bool inPanning;
        protected Camera11 activeCamera;
        protected Camera11 nestCam;
        protected Camera11 previewCam;
        private Point mouseDownPoint;
        private Point lastMousePoint;
        private OnMouseMovedHandler onMouseMoved;
        private bool inRotating;
        private MouseMessageMode activeMouseMode;
        private bool inMode;
        private BoundingBox lastBoundingBox;
        private PickVectorChangedHandler onPickVectorChanged;
        private bool cameraModified;
        private CameraModifiedHandler onCameraModified;
        private MouseButtons lastButtonDown;
        private MouseMessageMode savedMouseMode;
        private string pendingHelpText;
        private bool snapshotInProgress;
        private Bitmap snapshotBitmap;
        private SnapshotProgress snapshotProgress;
        private Color drawColor;
        private RenderPlan mainRender;
        private RenderPlan tempRender;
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
        private Texture2D backBuffer;
        private Texture2D depthBuffer;
        private SharpDX.DXGI.SwapChain swapChain;
        private RenderTargetView renderTargetView;
        private DepthStencilView depthStencilView;
        private BasicMatrix worldMatrix;
        private BasicMatrix viewMatrix;
        private BasicMatrix projectionMatrix;
        private BasicMatrix textureMatrix;
        private Buffer vertexBuffer;
        private Buffer constantBuffer;
        private Buffer lightBuffer;
        private DeviceContext deviceContext;
        private Device device;
        private List<RenderedGeometry> autoDraw;
        private float texelSize;
        private ShaderMode shaderMode;
        private bool renderStarted;
        /// <summary>
        /// This is a public mutable list, so callers can change its contents outside the render
        /// lock.
        /// </summary>
        public List<WorldAndTextureTransform> GPUTextureTransformList;
        /// <summary>
        /// A dedicated object to lock on. Keeping it private means no outside code can take the
        /// same lock.
        /// </summary>
        private object renderLock;
        /// <summary>
        /// The world and texture stacks are independent. Each push has to be matched by a pop on
        /// the same stack.
        /// </summary>
        private Stack<BasicMatrix> worldMatrixStack;
        private Stack<BasicMatrix> textureMatrixStack;
        private List<GenericLargeTexture> largeTextures;
        private GenericLargeTexture currentLargeTexture;
        private D3D11RenderedGeometry buildingGeometry;
        private List<RenderedGeometry> subRenders;
        private BasicTesselation tesselation;
        private bool deviceLost;
        private Size lastClientSize;
        private bool inSizeMove;
        private FormWindowState lastWindowState;
        private EventHandler<EventArgs> appActivated;
        private EventHandler<EventArgs> appDeactivated;
        private EventHandler<EventArgs> monitorChanged;
        private EventHandler<EventArgs> pauseRendering;
        private EventHandler<EventArgs> resumeRendering;
        /// <summary>
        /// Its CancelEventArgs argument lets a handler set Cancel, unlike the other handlers here,
        /// which take plain EventArgs.
        /// </summary>
        private EventHandler<CancelEventArgs> screensaver;
        private EventHandler<EventArgs> systemResume;
        private EventHandler<EventArgs> systemSuspend;
        private EventHandler<EventArgs> userResized;
        private D3D11RenderedGeometry boundingBoxGeometry;

        /// <summary>
        /// A P/Invoke into user32. It removes the given rectangle from the window's update region,
        /// so Windows stops asking for a repaint of that area.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern bool ValidateRect(IntPtr hWnd, ref RECT lpRect);

        public bool In3DExport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public Color ColorGradientFrom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public Color ColorGradientTo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public bool IsBasicGraphics
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public double nestWindowWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
        }

        public bool ShowCursorHelp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public string CursorHelpText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public bool MouseZoomPlusForward
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public bool MouseReverseRotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetPixelSize()
        {
            return default(float);
        }

        public Color PreviewViewBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public Color NestViewBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public Color FocusBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public Color NoFocusBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public Color WarningBackgroundColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerStepThrough]
        public bool IsCameraPreview()
        {
            return true;
        }

        public event OnMouseUpHandler MouseButtonUp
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

        public event OnMouseDownHandler MouseButtonDown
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

        public event OnMouseDoubleClickedHandler MouseDoubleClicked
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

        public event OnMouseEnterD3DHandler MouseEnterD3D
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

        public event OnMouseLeaveD3DHandler MouseLeaveD3D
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

        public event OnWindowSelectHandler WindowSelect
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

        public MouseMessageMode MouseMessages
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(MouseMessageMode);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public float ViewTargetPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(float);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public D3D11View()
        {
            return;
        }

        public bool ContextMenuTimeUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void contextMenuTimer_Tick(object sender, EventArgs e)
        {
            return;
        }

        public event OnRenderHandler OnRender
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IVisibilityManager VisibilityManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActiveView(CamView cv)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPreviewCamera(PreviewViewCam pvCam)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetBoundingSphere(BasicPoint pMax, BasicPoint pMin)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitView(BoundingBox allBBox)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitView(BoundingBox allBBox, CamView cv)
        {
            return;
        }

        /// <summary>
        /// padPercent is a fraction, not a percent count: the default 0.1f means ten percent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitViews(BoundingBox nestBBox, BoundingBox previewBBox, float padPercent = 0.1f)
        {
            return;
        }

        /// <summary>
        /// padPercent has the same meaning as in FitViews; 0.1f stands for ten percent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitNestView(BoundingBox allBBox, float padPercent = 0.1f)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetZplane(bool fromPreviewView, BoundingBox bbox)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FitPreviewView(BoundingBox allBBox)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSplitPos()
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Viewport GetNestViewport()
        {
            return default(Viewport);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Viewport GetPreviewViewport()
        {
            return default(Viewport);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeDevice()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDevice()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateRenderTargets()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnResetDevice()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupCamera(xq7jyOvZuxh8JLicdVw6 cameraSetup, ref Camera11 camera)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCameras()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderNestView()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderPreviewView()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderSplitter()
        {
            return;
        }

        public bool DisableGradientBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawGradientBackground(Viewport viewport, SharpDX.Color fromColor, SharpDX.Color toColor)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawBackground(Viewport viewport)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearViewport(Viewport viewport, Color color)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderAutoDraw()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderCursorHelp()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetMouseCoordinate()
        {
            return default(Vector3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetWorldCoordinate(float x, float y, float z)
        {
            return default(Vector3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicPoint GetWorldCoordinate(BasicPoint screenCoordinate)
        {
            return default(BasicPoint);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicInfiniteLine GetPickLine()
        {
            return default(BasicInfiniteLine);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float CalculatePixelSize()
        {
            return default(float);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetScreenXAxis()
        {
            return default(Vector3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetScreenYAxis()
        {
            return default(Vector3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicVector GetScreenZAxis()
        {
            return default(BasicVector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnloadTextures()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnloadTexture(int index)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_Paint(object sender, PaintEventArgs e)
        {
            return;
        }

        public bool MouseLeftDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool MouseRightDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool MouseMiddleDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool InPanning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool InRotating
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool InMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool InDrag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool AnyMouseDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public event OnMouseMovedHandler OnMouseMoved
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
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ScreenSide GetScreenSide(Point p)
        {
            return default(ScreenSide);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicVector GetPreviewOffsetVector(BasicVector vector)
        {
            return default(BasicVector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicVector GetPickVector(Point p)
        {
            return default(BasicVector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseDown(object sender, MouseEventArgs e)
        {
            return;
        }

        public event PickVectorChangedHandler OnPickVectorChanged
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
        private void RaisePickVectorChanged()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryPan(ref Point lastPoint, MouseEventArgs e)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryRotate(ref BasicVector pickVector, ref Point lastPoint)
        {
            return true;
        }

        public event CameraModifiedHandler OnCameraModified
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
        private void RaiseCameraModified()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HandleMouseMode(MouseEventArgs e, ref BasicVector pickVector, ref Point lastPoint)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleZoom(MouseEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseUp(object sender, MouseEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Size MouseDownDelta()
        {
            return default(Size);
        }

        public MouseButtons LastButtonDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(MouseButtons);
            }
            // The setter is private, so only this control can record which button went down last.
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseWheel(object sender, MouseEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseEnter(object sender, EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseLeave(object sender, EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_KeyPress(object sender, KeyPressEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_KeyDown(object sender, KeyEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void D3D11View_KeyUp(object sender, KeyEventArgs e)
        {
            return;
        }

        /// <summary>
        /// This is virtual so that derived views can handle or extend key commands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void KeyCommand(Keys code)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ForcePan(Point p)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private RECT GetValidateRect()
        {
            return default(RECT);
        }

        /// <summary>
        /// An override of the control's message loop. Messages that are not forwarded to base do
        /// not get the default Windows Forms handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResizeBuffers()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private bool IsDeviceReady()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetPreviewSnapshot(SnapshotProgress progress, bool lowRes)
        {
            return default(Bitmap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetNestSnapshot(SnapshotProgress progress, bool lowRes)
        {
            return default(Bitmap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor(Color c)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRender()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopRender()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ForceInvalidate()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FenreLor.InteractionFlags GetInteractionFlags()
        {
            return default(FenreLor.InteractionFlags);
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IGeometryRenderer reference, not through D3D11View directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Rectangle IGeometryRenderer.GetRenderedStringRect(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            return default(Rectangle);
        }

        /// <summary>
        /// The disposing flag separates managed cleanup (true) from finaliser cleanup (false). Only
        /// the true path may touch other managed objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseResources()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private BasicMatrix GetWorldViewProjection()
        {
            return default(BasicMatrix);
        }

        public InputLayout LayoutColored
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public InputLayout LayoutTextured
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private BasicMatrix GetTextureTransform()
        {
            return default(BasicMatrix);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix TextureMatrix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicMatrix);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix WorldMatrix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicMatrix);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BasicMatrix ViewMatrix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicMatrix);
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
                return default(BasicMatrix);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public bool LightingEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TempDisableLighting(bool disable)
        {
            return;
        }

        public Device Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanRender()
        {
            return true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<RenderedGeometry> AutoDraw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(List<RenderedGeometry>);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        public float DrawThickness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(float);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        /// <summary>
        /// force defaults to false; pass true where the buffer must be rewritten regardless of
        /// state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateConstantBuffer(bool force = false)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLightBuffer()
        {
            return;
        }

        public bool DisableRenderModeChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRenderTextures()
        {
            return;
        }

        /// <summary>
        /// With the default force of false, this overload can be called without arguments. Passing
        /// true asks for the mode to be applied even if it looks current.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRenderColor(bool force = false)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRenderConstantColor(bool force = false)
        {
            return;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RenderPlan MainRender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RenderPlan);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RenderPlan TempRender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(RenderPlan);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteRenderPlan(RenderPlan plan)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetColorShaders()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTextureShaders(bool force = false)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetConstantColorShaders()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTransforms()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PushWorldMatrix()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopWorldMatrix()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PushTextureMatrix()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopTextureMatrix()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Matrix ToMatrix(BasicMatrix m)
        {
            return default(Matrix);
        }

        /// <summary>
        /// Passing BasicMatrix by ref avoids copying the struct-sized argument on each call. The
        /// copying form sits beside it in ToMatrix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Matrix ToMatrixByRef(ref BasicMatrix m)
        {
            return default(Matrix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BasicMatrix ToBasicMatrix(Matrix m)
        {
            return default(BasicMatrix);
        }

        /// <summary>
        /// The matrix is taken by ref to avoid a copy. The caller's value has to stay assigned
        /// until the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultWorldMatrix(ref BasicMatrix m)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultTextureMatrix(ref BasicMatrix m)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadTexture(TextureHandle handle)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PreloadLargeTexture(GenericLargeTexture texture)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextureHandle BuildTexture(Imaging.EditableBitmap texture, float texelSize)
        {
            return default(TextureHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(TexturedTriangle t)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(BoundingBox boundingBox)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<TexturedTriangle> t)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSubtexture(int textureIndex)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(int textureIndex, TexturedTriangle t)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderBoundingBox(BoundingBox boundingBox, bool solid)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicTriangle> triangles)
        {
            return true;
        }

        /// <summary>
        /// All three colours are optional and nullable. A null means that vertex has no per-vertex
        /// colour given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicTriangle t, Color? p0 = null, Color? p1 = null, Color? p2 = null)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<ColoredTriangle> triangles)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetStringRect(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            return default(Rectangle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(BasicPoint location, string s, Font font, Color color, TextAnchor anchor)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicPoint> points, float size, Styles.PointStyle style)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicPoint p, float size, Styles.PointStyle style)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginBuildRenderedGeometry()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry EndBuildRenderedGeometry()
        {
            return default(RenderedGeometry);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISubRender GetSubRender()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicPoint location, BasicVector v)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicLine l)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(BasicArc a)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicPoint> polygon)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(List<BasicLine> lineList)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Render(IBasicGeometry e)
        {
            return true;
        }

        public event EventHandler<EventArgs> AppActivated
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

        public event EventHandler<EventArgs> AppDeactivated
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

        public event EventHandler<EventArgs> MonitorChanged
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

        public event EventHandler<EventArgs> PauseRendering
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

        public event EventHandler<EventArgs> ResumeRendering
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

        public event EventHandler<CancelEventArgs> Screensaver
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

        public event EventHandler<EventArgs> SystemResume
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

        public event EventHandler<EventArgs> SystemSuspend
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

        public event EventHandler<EventArgs> UserResized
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
        private void OnAppActivated(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAppDeactivated(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMonitorChanged(EventArgs e)
        {
            return;
        }

        /// <summary>
        /// An override so that background erasure can be controlled here. A Direct3D surface
        /// redraws the whole client area, and a separate erase can show up as flicker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPauseRendering(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnResize(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResumeRendering(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScreensaver(CancelEventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSystemResume(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSystemSuspend(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUserResized(EventArgs e)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void D3DWndProc(ref Message m)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleResize()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateWindowState()
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCamera(Camera11 camera, bool force = false)
        {
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTexturedTriangle(TexturedTriangle t)
        {
            return;
        }

        /// <summary>
        /// Sequential layout keeps the four ints in the same order and size as the Win32 RECT, so
        /// it can be passed by ref to ValidateRect without manual marshalling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct RECT
        {
            /// <summary>
            /// Edges are in client pixels. The right and bottom edges are exclusive, so width is
            /// right minus left; for example, left 0 and right 640 gives a width of 640.
            /// </summary>
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// The values are explicit and not contiguous (0, 3, 4). Anything that stores or compares
        /// the raw numbers must use these values, not ordinal positions.
        /// </summary>
        private enum ScreenSide
        {
            /// <summary>
            /// Zero is the default value of the enum, so an uninitialised ScreenSide reads as None.
            /// </summary>
            None = 0,
            Left = 3,
            Right = 4,
        }

        /// <summary>
        /// The values are explicit so they stay stable if members are reordered. NestView is 0,
        /// which makes it the default when a CamView is not set.
        /// </summary>
        public enum CamView
        {
            NestView = 0,
            PreviewView = 1,
        }

        /// <summary>
        /// The members have implicit values starting at 0, so Null is the default value. Inserting
        /// a member in the middle shifts every later value and changes any stored number.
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
        /// The values are explicit, so a persisted number keeps mapping to the same camera. Top is
        /// 0 and is the default.
        /// </summary>
        public enum PreviewViewCam
        {
            Top = 0,
            Iso = 1,
            Side = 2,
        }

        /// <summary>
        /// This enum has no zero member, so default(ShaderMode) does not equal Color. Compare
        /// against Color explicitly rather than relying on the default value.
        /// </summary>
        private enum ShaderMode
        {
            Color = 1,
        }
    }
}
