/*
 * Holds the camera, the current pick tool and that tool's dynamic geometry for a graphics view,
 * and relays the view's flags, pick ray and view choice to the model's interaction. Tools are
 * switched through commands, with the old tool leaving its mode before the new one enters;
 * ResetPicks clears the current tool. The tool's per-colour lines, surfaces and labels are rebuilt
 * into a unified buffer over the shared GPU buffer info, the new buffer replacing the old, and
 * DynamicContent is raised so a bound view redraws. A still-camera counter decides when that
 * rebuild runs after movement stops.
 */
using PririRen;
using FenreLor;
using ValtaVel;
using Prism.Mvvm;
using SharpDX;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Input;
using Brush = System.Drawing.Brush;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Drawing.Color;
using System.Runtime.CompilerServices;

namespace MeldaRen
{
    public class GraphicsViewModel : BindableBase, IDisposable
    {
        /// <summary>
        /// Created on the first SetViewport; methods that read it treat null as no camera yet.
        /// </summary>
        private Camera11 camera;
        private RenderPlan staticContent;
        private RenderPlan dynamicContent;
        private SharedUnifiedBufferInfo bufferInfo;
        protected IGeometricModel model;
        /// <summary>
        /// Released in ReleaseResources.
        /// </summary>
        private System.Threading.Timer cameraMovementTimer;
        private bool enableSelectionBoundsMoved;
        private int mouseX;
        private int mouseY;
        private TransformEntityPickHandler transformEntityPick;
        private TransformPickHandler transformPick;
        private ICommand _activateTransformPickHandler;
        private ICommand _activateTransformEntityPickHandler;
        private static int timeSinceLastMouseClick;
        private static int timeForDoubleClick;
        /// <summary>
        /// Defaults to true and reaches the camera only through UpdateCamera.
        /// </summary>
        private bool forceTopView = true;
        /// <summary>
        /// Counts consecutive still ticks in OnCameraMovementTimer; any movement resets it to 0.
        /// </summary>
        private int mouseDidntMoveCounter;
        private Task activatePickTask = null;

        public Dictionary<Color, List<InputRequest>> DynamicLabels;

        private ICommand resetPicks;
        private bool disposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetViewport(int width, int height)
        {
            // the camera sees the whole control; a minimised one keeps a one-pixel view
            if (camera == null)
                camera = new Camera11();
            // Sizes below 1 become 1, so a zero-height control gives 800 × 1 and an aspect ratio
            // of 800 instead of a division by zero.
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            camera.Viewport = new Viewport(0, 0, width, height);
            camera.Width = width;
            camera.Height = height;
            // The cast makes the division floating point: 1024 × 768 gives 1.333..., not 1.
            camera.AspectRatio = (float)width / height;
            // Pushes the current top-view and orthogonal settings onto the new or resized camera.
            UpdateCamera();
        }

        public ICommand ActivateTransformPickHandler { [MethodImpl(MethodImplOptions.NoInlining)] get { return _activateTransformPickHandler; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _activateTransformPickHandler = value; } }

        public ICommand ActivateTransformEntityPickHandler { [MethodImpl(MethodImplOptions.NoInlining)] get { return _activateTransformEntityPickHandler; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _activateTransformEntityPickHandler = value; } }

        /// <summary>
        /// Hook for subclasses; the base adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AddGeometryToStaticBuffer(D3DUnifiedBufferRenderedGeometry unifiedBuffer) { }

        /// <summary>
        /// Timer ticks the camera must stand still before the dynamic content is rebuilt.
        /// </summary>
        private const int StillTicksBeforeRebuild = 2;

        /// <summary>
        /// Camera position and target at the previous IsCameraMoving call, compared on the next
        /// one.
        /// </summary>
        private Vector3 lastCameraPosition;
        private Vector3 lastCameraTarget;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCameraMovementTimer(object state)
        {
            // while the camera moves nothing is rebuilt; once it has stood still a while, it is
            if (IsCameraMoving())
            {
                // Any movement restarts the count.
                mouseDidntMoveCounter = 0;
                return;
            }
            // Pre-increment with == fires once per still period, on exactly the second still tick:
            // moving, still (1), still (2, rebuild), still (3, nothing), and so on until movement
            // resets the counter.
            if (++mouseDidntMoveCounter == StillTicksBeforeRebuild)
                RebuildDynamicContent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphicsViewModel(IGeometricModel model)
        {
            // model must not be null, since it is used at once.
            this.model = model;
            model.PropertyChanged += Model_PropertyChanged;
            // Without a PickModel nothing is subscribed here, but the Interaction-based properties
            // below still need it.
            if (model.PickModel != null)
                model.PickModel.Interaction.PropertyChanged += Interaction_PropertyChanged;
            // Both tools are built once on this model and kept, so switching back to one reuses
            // its instance.
            transformPick = new TransformPickHandler(model);
            transformEntityPick = new TransformEntityPickHandler(model);
            ActivateTransformPickHandler = new Prism.Commands.DelegateCommand(() => SetPickMode(transformPick));
            ActivateTransformEntityPickHandler = new Prism.Commands.DelegateCommand(() => SetPickMode(transformEntityPick));
            // Goes through the current tool's HandlePicksCleared, so steps, the model's picks and
            // the tool's feedback are dropped together; with no tool it does nothing.
            ResetPicks = new Prism.Commands.DelegateCommand(() => currentPickMode?.HandlePicksCleared());
        }

        private AbstractPickHandler currentPickMode;

        /// <summary>
        /// Makes the handler the current one: the old one leaves its mode, the new one enters it.
        /// </summary>
        private void SetPickMode(AbstractPickHandler handler)
        {
            // Choosing the active tool again does nothing, so a second EnterToolMode does not
            // clear its steps.
            if (currentPickMode == handler)
                return;
            // Exit comes before enter: the old tool unsubscribes and clears before the new one
            // clears and subscribes, so only one handler follows the interaction.
            currentPickMode?.ExitToolMode();
            currentPickMode = handler;
            currentPickMode?.EnterToolMode();
            RaisePropertyChanged(nameof(CurrentPickMode));
            RaisePropertyChanged(nameof(PickHelp));
        }

        /// <summary>
        /// A cross while a tool is picking, the arrow otherwise.
        /// </summary>
        public System.Windows.Forms.Cursor CurrentCursor { [MethodImpl(MethodImplOptions.NoInlining)] get { return currentPickMode != null ? System.Windows.Forms.Cursors.Cross : System.Windows.Forms.Cursors.Default; } }

        public AbstractPickHandler CurrentPickMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return currentPickMode; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Viewport GetViewport() { return camera == null ? default(Viewport) : camera.Viewport; }

        /// <summary>
        /// The camera follows the view's top-view and orthogonal settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCamera()
        {
            // The settings reach the camera only here, which SetViewport calls; setting
            // ForceTopView or OrthogonalView alone does not update the camera.
            if (camera == null)
                return;
            camera.ForceTopView = forceTopView;
            camera.Orthogonal = orthogonalView;
        }

        public bool ForceTopView { [MethodImpl(MethodImplOptions.NoInlining)] get { return forceTopView; } [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref forceTopView, value); } }

        public bool OrthogonalView { [MethodImpl(MethodImplOptions.NoInlining)] get { return orthogonalView; } [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref orthogonalView, value); } }

        private bool orthogonalView = true;

        /// <summary>
        /// Whether the camera's position or target changed since the last look.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCameraMoving()
        {
            if (camera == null)
                return false;
            // The comparison is exact, so any change at all counts as movement.
            bool moving = camera.Position != lastCameraPosition || camera.Target != lastCameraTarget;
            // Storing on every call makes the next call compare against this one, so movement is
            // measured between consecutive calls.
            lastCameraPosition = camera.Position;
            lastCameraTarget = camera.Target;
            return moving;
        }

        /// <summary>
        /// The current tool's drawing is taken again and its help shown anew.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePickHandler()
        {
            // Builds nothing when no buffer info or tool is set, but the help is raised either
            // way.
            RebuildDynamicContent();
            RaisePropertyChanged(nameof(PickHelp));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only InputRequests is relayed; other model changes raise nothing here.
            if (e.PropertyName == nameof(IGeometricModel.InputRequests))
                RaisePropertyChanged(nameof(InputRequests));
        }

        /// <summary>
        /// Read from the model on every get.
        /// </summary>
        public ReadOnlyObservableCollection<InputRequest> InputRequests { [MethodImpl(MethodImplOptions.NoInlining)] get { return model.InputRequests; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Interaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // each step taken changes the help shown
            RaisePropertyChanged(nameof(PickHelp));
        }

        /// <summary>
        /// The interaction of the model's picks: the view sets the pick ray, flags and view here
        /// and the current pick handler follows them.
        /// </summary>
        private GeometryModelInteraction Interaction { get { return model.PickModel.Interaction; } }

        /// <summary>
        /// These three pass straight through to the interaction and need model.PickModel to be set;
        /// the subscribed pick handler reacts to Flags and PickVector.
        /// </summary>
        public InteractionFlags InteractionFlags { [MethodImpl(MethodImplOptions.NoInlining)] get { return Interaction.Flags; } [MethodImpl(MethodImplOptions.NoInlining)] set { Interaction.Flags = value; } }

        public InteractionViews InteractionView { [MethodImpl(MethodImplOptions.NoInlining)] get { return Interaction.View; } [MethodImpl(MethodImplOptions.NoInlining)] set { Interaction.View = value; } }

        public BasicPickVector PickVector { [MethodImpl(MethodImplOptions.NoInlining)] get { return Interaction.PickVector; } [MethodImpl(MethodImplOptions.NoInlining)] set { Interaction.PickVector = value; } }

        /// <summary>
        /// Null when no tool is active.
        /// </summary>
        public string PickHelp { [MethodImpl(MethodImplOptions.NoInlining)] get { return currentPickMode?.GetHelp(); } }

        /// <summary>
        /// The current tool's lines, surfaces and labels, each batch in its colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDynamicGeometry(D3DUnifiedBufferRenderedGeometry unifiedBuffer)
        {
            // Batches are added in this order: lines, then surfaces, then labels.
            AddPickGeometry(unifiedBuffer);
            AddPickSurface(unifiedBuffer);
            AddDynamicLabels(unifiedBuffer);
        }

        /// <summary>
        /// The current tool's geometry as last built over the shared GPU buffers.
        /// </summary>
        private D3DUnifiedBufferRenderedGeometry dynamicBuffer;

        /// <summary>
        /// The dynamic geometry is built anew into a unified buffer over the shared GPU buffers
        /// (without them, no device, there is nothing to build into) and the view is told.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RebuildDynamicContent()
        {
            // Without buffer info or a tool, the last built buffer stays as it is.
            if (bufferInfo == null || currentPickMode == null)
                return;
            // The new buffer is filled completely before the old one is disposed, so dynamicBuffer
            // never refers to a released or half-built buffer.
            D3DUnifiedBufferRenderedGeometry rebuilt = new D3DUnifiedBufferRenderedGeometry(bufferInfo);
            AddDynamicGeometry(rebuilt);
            dynamicBuffer?.Dispose();
            dynamicBuffer = rebuilt;
            // Listeners such as the bound view redraw on this notification.
            RaisePropertyChanged(nameof(DynamicContent));
        }

        /// <summary>
        /// Makes the colour the one the geometry added next is drawn in.
        /// </summary>
        private static void UseColor(D3DUnifiedBufferRenderedGeometry unifiedBuffer, Color color)
        {
            // Identity transforms leave the geometry where it is; only the colour differs between
            // entries.
            UnifiedBufferContourData data = new UnifiedBufferContourData(GarviZo.BasicMatrix.Identity, GarviZo.BasicMatrix.Identity, GarviZo.BasicMatrix.Identity, color, 0, true);
            // The entry is added through the buffer's threaded call rather than by changing the
            // list directly.
            unifiedBuffer.OperateOnContourDataThreaded(() => unifiedBuffer.ContourData.Add(data));
            // Making it current is what makes the following AddGeometry calls use this colour, so
            // it must come before them.
            unifiedBuffer.CurrentContourData = data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPickGeometry(D3DUnifiedBufferRenderedGeometry unifiedBuffer)
        {
            // One colour entry per key, then that colour's lines; an empty list still adds its
            // colour entry.
            foreach (KeyValuePair<Color, List<BasicLine>> batch in currentPickMode.DynamicPickGeometry)
            {
                UseColor(unifiedBuffer, batch.Key);
                unifiedBuffer.AddGeometry(batch.Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPickSurface(D3DUnifiedBufferRenderedGeometry unifiedBuffer)
        {
            // The same per-colour pattern, for triangles.
            foreach (KeyValuePair<Color, List<BasicTriangle>> batch in currentPickMode.DynamicPickSurface)
            {
                UseColor(unifiedBuffer, batch.Key);
                unifiedBuffer.AddGeometry(batch.Value);
            }
        }

        /// <summary>
        /// A label is drawn as its dimension: the line from its start to its end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDynamicLabels(D3DUnifiedBufferRenderedGeometry unifiedBuffer)
        {
            foreach (KeyValuePair<Color, List<InputRequest>> batch in currentPickMode.DynamicLabels)
            {
                UseColor(unifiedBuffer, batch.Key);
                foreach (InputRequest request in batch.Value)
                {
                    Dimension dimension = request.RequestDimension;
                    // A request without a dimension adds nothing, though its batch's colour entry
                    // is still made.
                    if (dimension != null)
                        unifiedBuffer.AddGeometry(new BasicLine(dimension.Start.WhereInWorld, dimension.End.WhereInWorld));
                }
            }
        }

        public PririRen.BoundingBox StaticBounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // the bounds of every element of the model
                PririRen.BoundingBox bounds = new PririRen.BoundingBox();
                if (model.Elements != null)
                    foreach (AbstractInteractiveGeometryModel element in model.Elements)
                        element.AddToBounds(bounds);
                return bounds;
            }
        }

        public RenderPlan StaticContent { [MethodImpl(MethodImplOptions.NoInlining)] get { return staticContent; } [MethodImpl(MethodImplOptions.NoInlining)] private set { SetProperty(ref staticContent, value); } }

        public RenderPlan DynamicContent { [MethodImpl(MethodImplOptions.NoInlining)] get { return dynamicContent; } [MethodImpl(MethodImplOptions.NoInlining)] private set { SetProperty(ref dynamicContent, value); } }

        public ICommand ResetPicks { [MethodImpl(MethodImplOptions.NoInlining)] get { return resetPicks; } [MethodImpl(MethodImplOptions.NoInlining)] set { resetPicks = value; } }

        /// <summary>
        /// SetProperty raises BufferInfo, which GraphicsView uses to take the new buffer info;
        /// RebuildDynamicContent needs it set.
        /// </summary>
        public SharedUnifiedBufferInfo BufferInfo { [MethodImpl(MethodImplOptions.NoInlining)] get { return bufferInfo; } [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref bufferInfo, value); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed { [MethodImpl(MethodImplOptions.NoInlining)] get { return disposed; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing, and the flag is set before releasing, so this holds even
            // if the release throws.
            if (disposed)
                return;
            disposed = true;
            // With disposing false, only the flag is set.
            if (disposing)
                ReleaseResources();
        }

        /// <summary>
        /// Leaves the current tool and stops following the model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseResources()
        {
            // The current tool leaves first, unsubscribing from the interaction and clearing its
            // picks before the model is let go.
            SetPickMode(null);
            model.PropertyChanged -= Model_PropertyChanged;
            if (model.PickModel != null)
                model.PickModel.Interaction.PropertyChanged -= Interaction_PropertyChanged;
            cameraMovementTimer?.Dispose();
            cameraMovementTimer = null;
            dynamicBuffer?.Dispose();
            dynamicBuffer = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GraphicsViewModel() { }
    }
}
