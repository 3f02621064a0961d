using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices; // Required for CallerMemberName
using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;
using ValtaVel;
using PelleVio;

namespace ObveRex
{
    /// <summary>
    /// Interactive gnomon geometry - axis arrows for a coordinate system
    /// </summary>
    public class Gnomon : AbstractGeometryAttributeProvider,
        ICloneable, IInteractiveGeometry, IRenderableBasicGeometry,
        System.ComponentModel.INotifyPropertyChanged
    {
        #region Private Fields
        /// <summary>
        /// Values 0 to 2 name the single axes and 3 to 5 name the axis pairs. None is -1 so it can
        /// never equal a valid handle value.
        /// </summary>
        public enum InteractWith
        {
            None = -1,
            XAxis = 0,
            YAxis = 1,
            ZAxis = 2,
            XYAxis = 3,
            YZAxis = 4,
            XZAxis = 5
        };

        private bool interacting;
        private bool hovered;
        private bool selected;
        private bool dragging;
        private CoordinateSystem valueCoordinateSystem;
        private CoordinateSystem currentCoordinateSystem;
        private double size;
        private TransformingHandler onTransformingDelegate;
        private bool trackingEnabled;
        private bool trackingSuppressed;
        private CommandExecutedHandler commandExecutedDelegate;
        private List<BasicTriangle> xyUnselected;
        private List<BasicTriangle> xyPolys;
        private List<BasicTriangle> xUnselected;
        private List<BasicTriangle> yUnselected;
        private List<BasicTriangle> zUnselected;
        private List<BasicTriangle> xPolys;
        private List<BasicTriangle> yzUnselected;
        private List<BasicTriangle> yPolys;
        private List<BasicTriangle> zPolys;
        private List<BasicTriangle> yzPolys;
        private List<BasicTriangle> xzUnselected;
        private List<BasicTriangle> xzPolys;
        private List<BasicTriangle> centerPolys;
        private readonly Font labelFont;
        private Pick hit;
        private BasicPoint moveTarget;
        private BasicVector moveDirection;
        private Degree[] rotationAngles;
        private CoordinateSystem startCoordinateSystem;
        private InteractWith interactWith;
        private string currentDelta;
        private ClickedHandler onClickedDelegate;
        #endregion
        #region Public Properties
        public bool ReferenceFrame
        {
            // NoInlining keeps each accessor a separate call that the JIT will not fold into its
            // caller. The same attribute is used on every member of this class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool DisableRotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool DisableTranslation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool FixedFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public CoordinateSystem Location
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => null;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public CoordinateSystem Constraint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => null;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFrame(BasicMatrix newFrame)
        {
        }

        /// <summary>
        /// Whether the gnomon carries attributes.
        /// </summary>
        public bool EnableAttributes { get; set; }

        /// <summary>
        /// The frame rotations are held to; null for free rotation.
        /// </summary>
        public CoordinateSystem RotationConstraint { get; set; }

        /// <summary>
        /// The frame translations are held to; null for free movement.
        /// </summary>
        public CoordinateSystem TranslationConstraint { get; set; }

        public double Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 0;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Gnomon(BasicMatrix coordinateSystem, double size)
            : base()
        {
            // Debug.Assert is compiled out of release builds, so a negative size is not rejected
            // there.
            Debug.Assert(size >= 0);
            Size = size;

            EnableAttributes = true;
            // This chained assignment clears both interacting and hovered.
            interacting =
            hovered = false;
            // This chained assignment clears both selected and dragging.
            selected =
            dragging = false;
            // Both constraints start as null through one chained assignment.
            RotationConstraint =
            TranslationConstraint = null;
            ReferenceFrame = false;
            Constraint = null;
            // The location is assigned last, after the size, flags and constraint are already set.
            Location = new CoordinateSystem(coordinateSystem);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Gnomon(BasicPlane p, BasicVector xAxis, double size)
            : base()
        {
            // As in the matrix constructor, this check runs only in debug builds.
            Debug.Assert(size >= 0);
            Size = size;

            EnableAttributes = true;
            interacting =
            hovered = false;
            selected =
            dragging = false;
            RotationConstraint =
            TranslationConstraint = null;

            ReferenceFrame = false;
            Constraint = null;
            // The frame comes from a plane and an x-axis direction instead of a ready-made matrix.
            UpdateCoordinateSystem(
                p,
                xAxis);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Gnomon(Gnomon g)
            : base()
        {
            // In release builds a null argument is not caught here. It fails with a
            // NullReferenceException on the next line.
            Debug.Assert(g != null);
            // The size is copied into the field directly, bypassing the Size setter that the other
            // constructors call.
            size = g.size;
            EnableAttributes = true;
            interacting =
            hovered = false;
            selected =
            dragging = false;
            RotationConstraint =
             TranslationConstraint = null;
            // The copy does not take the source's reference-frame flag, constraint or interaction
            // state. These are reset to the same defaults as a new instance.
            ReferenceFrame = false;
            Constraint = null;
            // If g.Location is null this throws. If Clone returns something that is not a
            // CoordinateSystem, the 'as' cast gives null instead of throwing.
            Location = g.Location.Clone() as CoordinateSystem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCoordinateSystem(BasicPlane p, BasicVector xAxis)
        {
        }
        #endregion
        #region Private Properties
        public BasicMatrix WorkingTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => null;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Transforming handler
        /// </summary>
        public delegate bool TransformingHandler(
            NGeometry geom,
            NGeometry transformed);
        public event TransformingHandler OnTransforming
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The deltas are passed by ref, so any adjustment made here is visible to the caller after
        /// the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTransformDelta(
            ref double dx,
            ref double dy,
            ref double dz,
            ref Degree theta,
            ref Degree phi,
            ref Degree psi,
            bool local = false)
        {
        }

        public BoundingBox Bounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => null;
        }
        #endregion
        #region IAttributed
        /// <summary>
        /// Is this object in a valid state?
        /// </summary>
        public bool Valid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => true;
        }
        /// <summary>
        /// Whether property tracking is enabled.
        /// </summary>
        public bool EnableTracking
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool SuppressPropertyChangeTracking
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => true;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public event CommandExecutedHandler CommandExecuted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FireCommandExecuted(
            [CallerMemberName] string command = "", params object[] args)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActionWithUntrackedProperties(Action action)
        {
            // The action runs synchronously on the caller's thread, and any exception it throws
            // reaches the caller unchanged.
            action();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T ActionWithUntrackedProperties<T>(Func<T> func)
        {
            // This generic overload returns the function's result unchanged.
            return func();
        }
        #endregion
        #region Static
        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<BasicTriangle> BuildCube(
            BasicPoint location,
            BasicVector direction,
            double halfSize)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BuildArrow(
            List<BasicTriangle> unselected,
            List<BasicTriangle> polys,
            BasicPoint location,
            BasicVector direction,
            BasicVector arrowheadPerpNormal,
            double radiusFactor = 0.5)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void BuildPlaneHandles()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<BasicTriangle> BuildMiniArrows(BasicPlane plane, List<BasicLine> lines, double length)
        {
            return null;
        }
        #endregion
        #region ICloneable
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            return null;
        }
        #endregion
        #region IRenderableBasicGeometry
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(IGeometryRenderer renderer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DestroyRenderedGeometry()
        {
        }
        #endregion
        #region IInteractiveGeometry
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValtaVel.RenderedGeometry BuildNormalGeometry(
            BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValtaVel.RenderedGeometry BuildHoverGeometry(
            BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValtaVel.RenderedGeometry BuildSelectedGeometry(
            BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Tessellate(BasicTesselation target)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToBounds(BoundingBox b)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHelp(BasicPickVector pickVector, InteractionFlags flags)
        {
            return null;
        }
        private BasicMatrix WorldTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick HitTest(BasicPickVector pickVector)
        {
            return default(Pick);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Begin(BasicPickVector pickVector, InteractionFlags flags)
        {
        }

        public BasicMatrix DeltaInteraction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => null;
        }

        public string CurrentDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => null;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicPoint SnapFromUndo(BasicPickVector pickVector, InteractionFlags flags)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicPoint SnapToPoint(BasicPickVector @near,
            BasicVector p, InteractionFlags flags)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicPoint SnapToLine(BasicPickVector @from, BasicLine to, InteractionFlags flags)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo,
            InteractionFlags flags, double interactionScale = 1)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicPoint GetMoveTarget()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicPoint GetHitPoint()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double ScaleArrowLength(double value, bool rotation)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetInteractionDistance(bool circular, BasicPickVector from,
            BasicPickVector to, BasicVector axis, InteractionFlags flags)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetInteraction()
        {
        }

        /// <summary>
        /// The three angles are passed by ref, so the caller sees any changes made to them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Rotate(BasicPoint center, ref Degree theta, ref Degree phi, ref Degree psi, bool local)
        {
        }

        /// <summary>
        /// The three offsets are passed by ref, so the caller sees any changes made to them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Translate(ref double dx, ref double dy, ref double dz, bool local)
        {
        }
        #region Events

        /// <summary>
        /// Clicked handler
        /// </summary>
        public delegate void ClickedHandler(object sender, InteractWith coord);
        public event ClickedHandler OnClicked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void FireClicked(object sender, InteractWith coord)
        {
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void End(BasicPickVector pickVector, InteractionFlags flags)
        {
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCollisionTest(HasCollision tester)
        {
        }

        /// <summary>
        /// info is passed by ref, so this method may replace the dictionary instance and not only
        /// add entries to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInfo(ref Dictionary<string, object> info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IBasicGeometry> Decompose()
        {
            return null;
        }
    }
}
