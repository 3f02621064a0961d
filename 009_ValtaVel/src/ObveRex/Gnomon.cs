/*
 * Shows a coordinate frame as three axis lines and lets the user drag one axis to move the frame
 * along it, or turn the frame about it. Two frames are kept: the frame handed in through Location,
 * and a current frame that Translate and Rotate replace during a drag. Render, Tessellate,
 * Decompose and Bounds all derive their geometry from the current frame and the size. A drag runs
 * Begin (hit test and snapshot of the start frame), then Interact for each pointer move, then End.
 * End reports a click when nothing moved, and then clears the interaction state.
 */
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
        /// The axis members 0 to 2 double as the index taken by Axis and are cast directly from
        /// that index in HitTest. None (-1) means nothing is picked. Interact refuses the plane
        /// members 3 to 5.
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
        /// <summary>
        /// The frame last given to Location. WorkingTransform is measured relative to this frame.
        /// </summary>
        private CoordinateSystem valueCoordinateSystem;
        /// <summary>
        /// The frame drags move, rebuilt by Translate and Rotate. It is null only after Location is
        /// set to null, and then Valid reports false.
        /// </summary>
        private CoordinateSystem currentCoordinateSystem;
        /// <summary>
        /// The length of each axis line and the half-edge of Bounds. A tenth of it is the pick
        /// tolerance in HitTest.
        /// </summary>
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
        /// <summary>
        /// The result of the last HitTest, either Pick.BadPick or a pick carrying the axis index.
        /// </summary>
        private Pick hit;
        private BasicPoint moveTarget;
        private BasicVector moveDirection;
        private Degree[] rotationAngles;
        /// <summary>
        /// A snapshot taken in Begin and cleared to null by ResetInteraction. DeltaInteraction is
        /// measured from it.
        /// </summary>
        private CoordinateSystem startCoordinateSystem;
        /// <summary>
        /// Set by HitTest and returned to None by ResetInteraction. Interact and End read it to
        /// know which axis is in use.
        /// </summary>
        private InteractWith interactWith;
        /// <summary>
        /// The text of the net drag displacement, written by Interact.
        /// </summary>
        private string currentDelta;
        private ClickedHandler onClickedDelegate;
        private bool referenceFrame;
        private bool disableRotation;
        private bool disableTranslation;

        /// <summary>
        /// The gnomon's axis i (0 X, 1 Y, 2 Z) as a line of its size from its origin.
        /// </summary>
        private BasicLine Axis(int i)
        {
            // Normalizing the mapped direction makes the line exactly size long, whatever scale
            // the frame carries. Any i other than 0 or 1 gives Z. Example: an unrotated frame at
            // (1,2,3) with size 2 and i = 1 gives the line from (1,2,3) to (1,4,3).
            BasicMatrix frame = currentCoordinateSystem.Frame;
            BasicVector direction = i == 0 ? BasicVector.UnitX : i == 1 ? BasicVector.UnitY : BasicVector.UnitZ;
            return new BasicLine(frame.position, frame.position + frame.Transform(direction).Normalized() * size);
        }
        #endregion
        #region Public Properties
        public bool ReferenceFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => referenceFrame;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                referenceFrame = value;
            }
        }

        public bool DisableRotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => disableRotation;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                disableRotation = value;
            }
        }

        public bool DisableTranslation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => disableTranslation;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                disableTranslation = value;
            }
        }

        /// <summary>
        /// Reads true only when both kinds of move are disabled. Setting false re-enables both.
        /// </summary>
        public bool FixedFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => DisableRotation && DisableTranslation;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A fixed frame can neither turn nor move.
                DisableRotation = DisableTranslation = value;
            }
        }

        /// <summary>
        /// The getter returns the current, possibly dragged, frame rather than the value last set.
        /// The setter rebuilds the current frame from the new value and drops any drag in progress,
        /// so a pending End will not report a click. Setting null makes the gnomon invalid.
        /// </summary>
        public CoordinateSystem Location
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentCoordinateSystem;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The location given is the value the gnomon's moves are measured from.
                valueCoordinateSystem = value;
                currentCoordinateSystem = value == null ? null : new CoordinateSystem(value);
                ResetInteraction();
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The getter reports only the translation constraint. The setter writes the same frame to
        /// both constraints.
        /// </summary>
        public CoordinateSystem Constraint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => TranslationConstraint;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                RotationConstraint = TranslationConstraint = value;
            }
        }

        /// <summary>
        /// Goes through the Location setter, so the interaction reset and the change notification
        /// both happen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFrame(BasicMatrix newFrame)
        { Location = new CoordinateSystem(newFrame); }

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

        /// <summary>
        /// No range check happens here. The constructors assert a non-negative size only in debug
        /// builds, and Valid reports false for a negative size.
        /// </summary>
        public double Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => size;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                size = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Location is set last so that the current frame exists before anything reads it. Size is
        /// set through its property, so a change notification is raised during construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Gnomon(BasicMatrix coordinateSystem, double size)
            : base()
        {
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
            Location = new CoordinateSystem(coordinateSystem);
        }

        /// <summary>
        /// The frame is derived from the plane and the X direction by UpdateCoordinateSystem, which
        /// also sets Location.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Gnomon(BasicPlane p, BasicVector xAxis, double size)
            : base()
        {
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
            UpdateCoordinateSystem(
                p,
                xAxis);
        }

        /// <summary>
        /// Copies the size field directly, without a notification, and starts from g's current
        /// (dragged) frame. Constraints, the disable flags, the reference-frame flag and all event
        /// handlers are not taken from g; they start at their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Gnomon(Gnomon g)
            : base()
        {
            Debug.Assert(g != null);
            size = g.size;
            EnableAttributes = true;
            interacting =
            hovered = false;
            selected =
            dragging = false;
            RotationConstraint =
             TranslationConstraint = null;
            ReferenceFrame = false;
            Constraint = null;
            Location = g.Location.Clone() as CoordinateSystem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCoordinateSystem(BasicPlane p, BasicVector xAxis)
        {
            // Z is the plane's normal, X the given axis laid into the plane, Y completes the
            // right-handed frame at the plane's origin.
            BasicVector z = p.Normal.Normalized();
            // Removes the part of xAxis along the normal. Example: normal (0,0,2) and xAxis
            // (1,0,1) give z = (0,0,1) and x = (1,0,0); z × x then gives y = (0,1,0). The xAxis
            // must not be parallel to the normal, or nothing is left to normalize.
            BasicVector x = (xAxis - z * xAxis.Dot(z)).Normalized();
            BasicVector y = z * x;
            // The space change maps the unit axes onto x, y and z. The translation then moves the
            // result to the plane's origin.
            Location = new CoordinateSystem(BasicMatrix.MakeTranslation(new BasicVector(p.Origin)) * BasicMatrix.TransformSpace(BasicVector.UnitX, BasicVector.UnitY, BasicVector.UnitZ, x, y, z));
        }
        #endregion
        #region Private Properties
        /// <summary>
        /// The getter is current × inverse(value), which is the transform that takes the value
        /// frame to the current one. Example: a value frame at the origin with a current frame at
        /// (5,0,0) and no rotation gives a pure translation by (5,0,0).
        /// </summary>
        public BasicMatrix WorkingTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentCoordinateSystem.Frame.Multiply(valueCoordinateSystem.Frame.Inverse());
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The working transform carries the value frame to where the gnomon stands.
                currentCoordinateSystem = new CoordinateSystem(value.Multiply(valueCoordinateSystem.Frame));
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
                onTransformingDelegate += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                onTransformingDelegate -= value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The deltas are passed by ref, so the caller sees any components zeroed by the disable
        /// flags. Translation runs first. The rotation centre is read afterwards, so the turn is
        /// about the already moved origin. In local mode the translation is therefore resolved
        /// along the axes as they were before the turn.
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
            // A disabled kind of move is dropped; the rest moves the frame.
            if (DisableTranslation)
                dx = dy = dz = 0;
            if (DisableRotation)
                theta = phi = psi = new Degree(0);
            Translate(ref dx, ref dy, ref dz, local);
            Rotate(currentCoordinateSystem.Frame.position, ref theta, ref phi, ref psi, local);
        }

        /// <summary>
        /// A cube centred on the origin with half-edge size, which holds all three axis lines.
        /// Example: origin (1,1,1) and size 2 give the box from (-1,-1,-1) to (3,3,3).
        /// </summary>
        public BoundingBox Bounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                BasicPoint o = currentCoordinateSystem.Frame.position;
                return new BoundingBox(new BasicPoint(o.x - size, o.y - size, o.z - size), new BasicPoint(o.x + size, o.y + size, o.z + size));
            }
        }
        #endregion
        #region IAttributed
        /// <summary>
        /// Is this object in a valid state?
        /// </summary>
        public bool Valid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentCoordinateSystem != null && size >= 0;
        }
        /// <summary>
        /// Whether property tracking is enabled.
        /// </summary>
        public bool EnableTracking
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => trackingEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                trackingEnabled = value;
            }
        }

        public bool SuppressPropertyChangeTracking
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => trackingSuppressed;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                trackingSuppressed = value;
            }
        }

        public event CommandExecutedHandler CommandExecuted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                commandExecutedDelegate += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                commandExecutedDelegate -= value;
            }
        }

        /// <summary>
        /// When command is omitted, CallerMemberName fills in the calling member's name. With no
        /// handlers attached, nothing happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FireCommandExecuted(
            [CallerMemberName] string command = "", params object[] args)
        {
            commandExecutedDelegate?.Invoke(this, new CommandExecutedArgs { Command = command, Args = args });
        }

        /// <summary>
        /// Runs the action at once and leaves EnableTracking and SuppressPropertyChangeTracking
        /// untouched. Any exception the action throws passes straight to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActionWithUntrackedProperties(Action action)
        {
            action();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T ActionWithUntrackedProperties<T>(Func<T> func)
        {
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
        /// <summary>
        /// Built by the copy constructor, so the clone gets the current frame and the size, but
        /// default flags and no handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            return new Gnomon(this);
        }
        #endregion
        #region IRenderableBasicGeometry
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Render(IGeometryRenderer renderer)
        {
            // The three axes, red, green and blue, from the origin.
            renderer.SetColor(Color.Red);
            renderer.Render(Axis(0));
            renderer.SetColor(Color.Green);
            renderer.Render(Axis(1));
            renderer.SetColor(Color.Blue);
            renderer.Render(Axis(2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DestroyRenderedGeometry()
        {
        }
        #endregion
        #region IInteractiveGeometry
        /// <summary>
        /// Render's output is collected between BeginBuildRenderedGeometry and
        /// EndBuildRenderedGeometry into one RenderedGeometry. The pick vector is not used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValtaVel.RenderedGeometry BuildNormalGeometry(
            BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            renderer.BeginBuildRenderedGeometry();
            Render(renderer);
            return renderer.EndBuildRenderedGeometry();
        }

        /// <summary>
        /// Sets hovered, which nothing here clears except a new instance. The geometry built is the
        /// same as the normal geometry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValtaVel.RenderedGeometry BuildHoverGeometry(
            BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            hovered = true;
            return BuildNormalGeometry(pickVector, renderer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValtaVel.RenderedGeometry BuildSelectedGeometry(
            BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            selected = true;
            return BuildNormalGeometry(pickVector, renderer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Tessellate(BasicTesselation target)
        {
            // Adds six points, the start and end of each axis in X, Y, Z order, so the origin is
            // added three times.
            for (int i = 0; i < 3; i++)
            {
                target.AddPoint(Axis(i).Start);
                target.AddPoint(Axis(i).End);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToBounds(BoundingBox b)
        {
            b.ExpandToInclude(Bounds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHelp(BasicPickVector pickVector, InteractionFlags flags)
        {
            return null;
        }
        /// <summary>
        /// The current frame itself, with no inverse applied, unlike WorkingTransform and
        /// DeltaInteraction.
        /// </summary>
        private BasicMatrix WorldTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentCoordinateSystem.Frame;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Pick HitTest(BasicPickVector pickVector)
        {
            // The axis passing nearest the pick, within a tenth of the gnomon's size.
            interactWith = InteractWith.None;
            // The tolerance is inclusive, and a later axis replaces an earlier one on an equal
            // distance. Example: size 10 gives a tolerance of 1; X at 0.8 and Y at 0.8 pick Y.
            // With size 0 only an exact hit counts.
            double best = size / 10;
            for (int i = 0; i < 3; i++)
            {
                // Only the pick vector's starting point is measured against each axis line.
                double d = Axis(i).DistanceTo(pickVector.startingPoint);
                if (d <= best)
                {
                    best = d;
                    interactWith = (InteractWith)i;
                }
            }
            hit = interactWith == InteractWith.None ? Pick.BadPick : new Pick(this, (int)interactWith, pickVector, 0);
            return hit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Begin(BasicPickVector pickVector, InteractionFlags flags)
        {
            // HitTest sets interactWith. The start frame is snapshotted even on a miss, and then
            // both flags stay false.
            HitTest(pickVector);
            startCoordinateSystem = new CoordinateSystem(currentCoordinateSystem);
            interacting = dragging = interactWith != InteractWith.None;
        }

        /// <summary>
        /// Current × inverse(start): the identity before Begin and after a reset. Its position is
        /// the net move of the drag. Example: a start at (1,0,0) dragged to (3,0,0) with no turn
        /// gives position (2,0,0).
        /// </summary>
        public BasicMatrix DeltaInteraction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => startCoordinateSystem == null ? BasicMatrix.Identity : currentCoordinateSystem.Frame.Multiply(startCoordinateSystem.Frame.Inverse());
        }

        /// <summary>
        /// The setter raises a change notification. ResetInteraction clears the field directly, so
        /// the reset raises none.
        /// </summary>
        public string CurrentDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => currentDelta;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                currentDelta = value;
                RaisePropertyChanged();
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
            // Along the picked axis the gnomon moves; with the control style it turns about it.
            if (!dragging || interactWith > InteractWith.ZAxis)
                return false;
            // The picked axis is taken from the current frame, so the axis turns with the gnomon
            // as the drag goes on.
            BasicVector axis = Axis((int)interactWith).Vector.Normalized();
            bool turn = (flags & InteractionFlags.ControlStyle) != 0;
            // A straight move is scaled by interactionScale; a turn in degrees is not. Example: X
            // picked, the pointer goes from (0,0,0) to (3,4,0), the X axis lies along world X and
            // the scale is 1; the amount is 3.
            double amount = GetInteractionDistance(turn, pickVectorFrom, pickVectorTo, axis, flags) * (turn ? 1 : interactionScale);
            double[] d = new double[3];
            double[] a = new double[3];
            (turn ? a : d)[(int)interactWith] = amount;
            Degree theta = new Degree(a[0]), phi = new Degree(a[1]), psi = new Degree(a[2]);
            // Local mode moves and turns along the gnomon's own axes. Each call adds its own move
            // to the current frame, so repeated calls build up the drag.
            ApplyTransformDelta(ref d[0], ref d[1], ref d[2], ref theta, ref phi, ref psi, true);
            BasicPoint moved = DeltaInteraction.position;
            // Invariant culture keeps '.' as the decimal mark, with at most three decimals, for
            // example "2, 0, 0.125".
            CurrentDelta = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###}, {1:0.###}, {2:0.###}", moved.x, moved.y, moved.z);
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
            // Straight: the pointer's move along the axis. Circular: its turn about the axis
            // through the origin, in degrees.
            BasicVector move = to.startingPoint - from.startingPoint;
            // The signed length of the pointer move along the unit axis. Example: a move of
            // (3,4,0) along X gives 3.
            if (!circular)
                return move.Dot(axis);
            BasicPoint o = currentCoordinateSystem.Frame.position;
            BasicVector a = from.startingPoint - o, b = to.startingPoint - o;
            // Both offsets are projected onto the plane normal to the axis, so that only the turn
            // about the axis is measured.
            a = a - axis * a.Dot(axis);
            b = b - axis * b.Dot(axis);
            // atan2 of (a × b)·axis and a·b gives the signed angle from a to b, between -180 and
            // 180 degrees. Example: axis Z, origin at 0, and a pointer going from (1,0,0) to
            // (0,1,0) gives atan2(1, 0), which is 90. A point on the axis projects to zero, and
            // atan2(0, 0) gives 0.
            return Math.Atan2((a * b).Dot(axis), a.Dot(b)) * 180 / Math.PI;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetInteraction()
        {
            // hovered and selected are left as they are. After the reset DeltaInteraction is the
            // identity, because the start frame is null.
            interacting = dragging = false;
            interactWith = InteractWith.None;
            startCoordinateSystem = null;
            currentDelta = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Rotate(BasicPoint center, ref Degree theta, ref Degree phi, ref Degree psi, bool local)
        {
            // Turns about X (theta), Y (phi) and Z (psi) through the centre: the gnomon's own axes
            // when local, else the world's.
            BasicMatrix frame = currentCoordinateSystem.Frame;
            // All three axes come from the frame before the turn, and they are not updated between
            // the three angle turns.
            BasicVector x = local ? frame.Transform(BasicVector.UnitX) : BasicVector.UnitX;
            BasicVector y = local ? frame.Transform(BasicVector.UnitY) : BasicVector.UnitY;
            BasicVector z = local ? frame.Transform(BasicVector.UnitZ) : BasicVector.UnitZ;
            // The composite turn is the product psi·phi·theta, about z, y and x. The ref angles
            // are read but never changed here.
            BasicMatrix turn = BasicMatrix.CreateAngleAxis(psi.DoubleValue, z.x, z.y, z.z)
                * BasicMatrix.CreateAngleAxis(phi.DoubleValue, y.x, y.y, y.z)
                * BasicMatrix.CreateAngleAxis(theta.DoubleValue, x.x, x.y, x.z);
            // Moving the centre to the origin, turning, and moving it back keeps the centre fixed
            // while the frame turns around it.
            BasicMatrix about = BasicMatrix.MakeTranslation(new BasicVector(center)) * turn * BasicMatrix.MakeTranslation(-new BasicVector(center));
            currentCoordinateSystem = new CoordinateSystem(about.Multiply(frame));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Translate(ref double dx, ref double dy, ref double dz, bool local)
        {
            // A local move runs along the gnomon's own axes.
            BasicVector move = new BasicVector(dx, dy, dz);
            if (local)
                move = currentCoordinateSystem.Frame.Transform(move);
            // The world translation is applied on the left of the frame, so the origin moves and
            // the orientation is unchanged.
            currentCoordinateSystem = new CoordinateSystem(BasicMatrix.MakeTranslation(move).Multiply(currentCoordinateSystem.Frame));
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
                onClickedDelegate += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                onClickedDelegate -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void FireClicked(object sender, InteractWith coord)
        {
            // With no handlers attached, nothing is raised.
            onClickedDelegate?.Invoke(sender, coord);
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void End(BasicPickVector pickVector, InteractionFlags flags)
        {
            // A press and release that moved nothing is a click on the picked handle.
            if (interactWith != InteractWith.None && DeltaInteraction.position.DistanceFrom(BasicPoint.Origin) == 0 && Math.Abs(DeltaInteraction.angle) < 1e-12)
                FireClicked(this, interactWith);
            // The reset always runs, so the next Begin starts from a clean state whether or not a
            // click fired.
            ResetInteraction();
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCollisionTest(HasCollision tester)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInfo(ref Dictionary<string, object> info)
        {
            // Overwrites any existing Origin and Size entries. The dictionary must already exist.
            info["Origin"] = currentCoordinateSystem.Frame.position;
            info["Size"] = size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IBasicGeometry> Decompose()
        {
            // Builds three new lines on each call, in X, Y, Z order, from the current frame.
            return new List<IBasicGeometry> { Axis(0), Axis(1), Axis(2) };
        }
    }
}
