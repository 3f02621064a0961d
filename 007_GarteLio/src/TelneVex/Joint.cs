/*
 * Holds one joint between two contour parts: an edge on a working contour and an edge on a base
 * contour, each given by an entity index and a location along it, plus the user's extra moves and
 * turns. CalculateSnapMatrix builds a local frame at each edge point and lays the working frame
 * onto the base frame, turned 180 degrees about Z and shifted by the snap offset.
 * CalculateUserMatrix applies the user's moves and turns in the base frame.
 * CalculateWorkingContourTransform combines the two, writes the result to the working contour or a
 * group, and raises OnDeltaTransform. Setters go through SetProperty, which records each change
 * into the CompositeStateChange opened by StartTransaction until EndTransaction; Update, Revert
 * and Repeat replay such changes.
 */
using PririRen;
using GarviZo;
using CalvoTia;
using Prism.Mvvm;
using GarteLio;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Unit = GarviZo.Unit;

#pragma warning disable IDE1006

namespace TelneVex
{
    public class Joint: BindableBase, IAbstractStateChangeOriginator
    {
        /// <summary>
        /// Index into the contour's Geometries of the edge being joined; Reset sets both indices to
        /// 0.
        /// </summary>
        private int workingEntityIndex;
        private int baseEntityIndex;

        /// <summary>
        /// Location along each edge, stored as an int with -1 meaning unset; the TParameter
        /// properties wrap it, and NormalizeParameter clamps it before use, so an unset -1 reads as
        /// the start of the edge.
        /// </summary>
        private int workingEntityLocation;
        private int baseEntityLocation;

        /// <summary>
        /// When true, transforms are written to the contours' preview transform, and working edges
        /// are read through that transform, instead of using the working transform.
        /// </summary>
        private bool previewSpace;

        /// <summary>
        /// Gap kept between the two edges, applied along negative Y of the base frame in
        /// CalculateSnapMatrix.
        /// </summary>
        private double snapOffset;


        private JointType style;

        /// <summary>
        /// The user's offsets in millimetres; null means unset, and each property then reads 0.
        /// </summary>
        private Unit.Millimeter moveX;
        private Unit.Millimeter moveY;

        private Unit.Millimeter moveZ;

        /// <summary>
        /// The user's turns in degrees; null reads as 0, and CalculateUserMatrix composes them as Z
        /// times Y times X.
        /// </summary>
        private Unit.Degree rotateX;
        private Unit.Degree rotateY;

        private Unit.Degree rotateZ;

        private bool holeSnap;

        /// <summary>
        /// Set by ApplySnap and cleared by ResetSnap; the property has no setter, so it only
        /// changes inside this class.
        /// </summary>
        private bool snapValid;

        /// <summary>
        /// Change list that is open for recording; while it is null, SetProperty and Update record
        /// nothing.
        /// </summary>
        private CompositeStateChange currentChange;

        /// <summary>
        /// The part that moves to the joint and the part it joins, and the pick that chose the
        /// working part.
        /// </summary>
        private NestContour workingContour;
        private NestContour baseContour;
        private BasicPickVector workingPickVector;

        /// <summary>
        /// Writes the old (revert) or new value of a property change to this joint.
        /// </summary>
        private bool Apply(AbstractStateChange change, bool revert)
        {
            // Only a PropertyStateChange can be applied; any other kind returns false and leaves
            // the joint untouched.
            return change is PropertyStateChange propertyChange && propertyChange.ApplyTo(this, revert);
        }

        public override string ToString()

        {
            // Contour IDs read -1 when that contour is not set.
            return Style + " joint: contour " + WorkingContourID + " entity " + workingEntityIndex + " to contour " + BaseContourID + " entity " + baseEntityIndex;
        }

        public BasicPickVector WorkingPickVector
        {
            get { return workingPickVector; }
            set { SetProperty(ref workingPickVector, value); }
        }


        /// <summary>
        /// Fields keep their defaults, so both entity locations start at 0 rather than the -1 that
        /// Reset uses for unset.
        /// </summary>
        public Joint()
        {
        }


        /// <summary>
        /// Copies every field except the pick vector, the appearance layout, the event handlers and
        /// the open transaction; contours and unit values are shared by reference.
        /// </summary>
        public Joint(Joint from)
        {
            workingContour = from.workingContour;
            baseContour = from.baseContour;
            workingEntityIndex = from.workingEntityIndex;
            baseEntityIndex = from.baseEntityIndex;
            workingEntityLocation = from.workingEntityLocation;
            baseEntityLocation = from.baseEntityLocation;
            previewSpace = from.previewSpace;
            snapOffset = from.snapOffset;
            style = from.style;
            moveX = from.moveX;
            moveY = from.moveY;
            moveZ = from.moveZ;
            rotateX = from.rotateX;
            rotateY = from.rotateY;
            rotateZ = from.rotateZ;
            holeSnap = from.holeSnap;
            snapValid = from.snapValid;
        }


        /// <summary>
        /// Writes the fields directly, so it raises no PropertyChanged and records nothing in an
        /// open transaction. The snap is cleared first, then both parts are dropped, indices go to
        /// 0 and locations to -1.
        /// </summary>
        public void Reset()
        {
            ResetSnap();
            workingContour = null;
            baseContour = null;
            workingEntityIndex = baseEntityIndex = 0;
            workingEntityLocation = baseEntityLocation = -1;
        }


        public delegate void DeltaTransformHandler(
            Joint joint);


        /// <summary>
        /// Raised with this joint after each transform recalculation and again in ApplySnap;
        /// handlers get only the joint and must read the transform from it.
        /// </summary>
        public event DeltaTransformHandler OnDeltaTransform;


        private void RaiseDeltaTransform(
            Joint ctl,
            BasicMatrix mtx)
        {
            // Copying the event to a local first means the null check and the call see the same
            // handler list.
            DeltaTransformHandler handler = OnDeltaTransform;
            if ((handler != null))
                handler(this);
        }


        public bool PreviewSpace
        {
            get { return previewSpace; }
            set { SetProperty(ref previewSpace, value); }
        }

        /// <summary>
        /// A joint seen in the 3D preview: one in preview space.
        /// </summary>
        public bool HasPreview => PreviewSpace;

        /// <summary>
        /// The parts the joint joins: its working and base contours, those it has.
        /// </summary>
        public List<NestContour> Parts => new[] { workingContour, baseContour }.Where(part => part != null).ToList();

        private byte appearanceLayout;

        /// <summary>
        /// How the joint's parts appear: outline layout, main material and layout mode in one value
        /// (MaterialHelpers).
        /// </summary>
        public byte AppearanceLayout
        {
            get { return appearanceLayout; }
            set { SetProperty(ref appearanceLayout, value); }
        }

        /// <summary>
        /// Moves are in millimetres: a zero in that unit, and the unit itself.
        /// </summary>
        public Measurement unitType => new Measurement(0, UnitSelection.Millimeter);

        /// <summary>
        /// Converting any joint to UnitSelection gives millimetres, whatever the joint holds.
        /// </summary>
        public static implicit operator UnitSelection(Joint joint) => UnitSelection.Millimeter;

        private BasicVector GetTranslationVector()
        {
            return new BasicVector(MoveX, MoveY, MoveZ);
        }

        public JointType Style
        {
            get { return style; }
            set { SetProperty(ref style, value); }
        }

        /// <summary>
        /// The empty setter discards any assignment; the getter reads -1 when there is no contour.
        /// </summary>
        public int WorkingContourID
        {
            get { return workingContour == null ? -1 : workingContour.UniqueID; }
            set { }
        }
        public int WorkingEntityIndex
        {
            get { return workingEntityIndex; }
            set { SetProperty(ref workingEntityIndex, value); }
        }
        /// <summary>
        /// Wraps the stored int, and null stores -1; this setter writes the field directly, so it
        /// raises no PropertyChanged and records no change.
        /// </summary>
        public Unit.TParameter WorkingEntityLocation
        {
            get { return new Unit.TParameter(workingEntityLocation); }
            set
            {
                if (value == null)
                    workingEntityLocation = -1;
                else
                    workingEntityLocation = (int)value;
            }
        }

        public int BaseContourID
        {
            get { return baseContour == null ? -1 : baseContour.UniqueID; }
            set { }
        }
        public int BaseEntityIndex
        {
            get { return baseEntityIndex; }
            set { SetProperty(ref baseEntityIndex, value); }
        }
        /// <summary>
        /// Behaves like WorkingEntityLocation, but for the base edge.
        /// </summary>
        public Unit.TParameter BaseEntityLocation
        {
            get { return new Unit.TParameter(baseEntityLocation); }
            set
            {
                if (value == null)
                    baseEntityLocation = -1;
                else
                    baseEntityLocation = (int)value;
            }
        }

        public bool HoleSnap
        {
            get { return holeSnap; }
            set { SetProperty(ref holeSnap, value); }
        }

        /// <summary>
        /// Clamps to the range 0 to 1: an unset -1 gives 0 and 3 gives 1.
        /// </summary>
        private Unit.TParameter NormalizeParameter(Unit.TParameter p)
        { return p < 0 ? new Unit.TParameter(0) : p > 1 ? new Unit.TParameter(1) : p; }

        /// <summary>
        /// Reads 0 mm while unset; assigning a value that Equals the stored one records and raises
        /// nothing.
        /// </summary>
        public Unit.Millimeter MoveX
        {
            get { return moveX ?? new Unit.Millimeter(0); }
            set { SetProperty(ref moveX, value); }
        }
        public Unit.Millimeter MoveY
        {
            get { return moveY ?? new Unit.Millimeter(0); }
            set { SetProperty(ref moveY, value); }
        }
        public Unit.Millimeter MoveZ
        {
            get { return moveZ ?? new Unit.Millimeter(0); }
            set { SetProperty(ref moveZ, value); }
        }

        public Unit.Degree RotateX
        {
            get { return rotateX ?? new Unit.Degree(0); }
            set { SetProperty(ref rotateX, value); }
        }
        public Unit.Degree RotateY
        {
            get { return rotateY ?? new Unit.Degree(0); }
            set { SetProperty(ref rotateY, value); }
        }
        public Unit.Degree RotateZ
        {
            get { return rotateZ ?? new Unit.Degree(0); }
            set { SetProperty(ref rotateZ, value); }
        }


        private double SnapFraction(
            double value,
            bool SnapValue)
        {
            // Snapping takes the value to the nearest whole step.
            return SnapValue ? System.Math.Round(value) : value;
        }

        /// <summary>
        /// Overwrites all six offsets with absolute values, where null later reads as 0, then
        /// recomputes the working contour's transform once; each setter records its own change in
        /// an open transaction.
        /// </summary>
        public void ForceAbsoluteTransform(
            Unit.Millimeter x,
            Unit.Millimeter y,
            Unit.Millimeter z,
            Unit.Degree rotX,
            Unit.Degree rotY,
            Unit.Degree rotZ)
        {
            MoveX = x;
            MoveY = y;
            MoveZ = z;
            RotateX = rotX;
            RotateY = rotY;
            RotateZ = rotZ;
            CalculateWorkingContourTransform();
        }


        /// <summary>
        /// Adds a delta to the offsets and returns the resulting user matrix. Unless unconstrained,
        /// only the X and Y moves and the Z turn are taken, which keeps the part in its plane. For
        /// example, a constrained call with x 5, z 3 and rotX 10 outside working space adds 5 to
        /// MoveX and leaves MoveZ and RotateX as they were.
        /// </summary>
        public BasicMatrix ApplyTransform(
            bool translateInWorkingSpace,
            Unit.Millimeter x,
            Unit.Millimeter y,
            Unit.Millimeter z,
            Unit.Degree rotX,
            Unit.Degree rotY,
            Unit.Degree rotZ,
            bool unconstrained = false)
        {
            // The move is added to the user's offsets, in the base frame or, in working space,
            // turned into it from the working frame.
            BasicVector move = new BasicVector(x, y, z);
            if (translateInWorkingSpace)
            {
                BasicMatrix turn = GetBaseFrame().Inverse() * CalculateSnapMatrix() * GetWorkingFrame();
                // Transforming both the point and the origin and subtracting them cancels the
                // matrix's translation, so the move is only turned, as a direction.
                move = turn.Transform(new BasicPoint(move)) - turn.Transform(BasicPoint.Origin);
            }
            MoveX = new Unit.Millimeter(MoveX + move.x);
            MoveY = new Unit.Millimeter(MoveY + move.y);
            MoveZ = unconstrained ? new Unit.Millimeter(MoveZ + move.z) : MoveZ;
            RotateX = unconstrained ? new Unit.Degree(RotateX.DoubleValue + rotX.DoubleValue) : RotateX;
            RotateY = unconstrained ? new Unit.Degree(RotateY.DoubleValue + rotY.DoubleValue) : RotateY;
            RotateZ = new Unit.Degree(RotateZ.DoubleValue + rotZ.DoubleValue);
            CalculateWorkingContourTransform();
            return UserTransform;
}

        public NestContour WorkingContour
        {
            get { return workingContour; }
            set { SetProperty(ref workingContour, value); }
        }

        public NestContour BaseContour
        {
            get { return baseContour; }
            set { SetProperty(ref baseContour, value); }
        }

        public BasicPoint GetWorkingPointPreview()
        { return GetWorkingPoint(true); }

        /// <summary>
        /// Point at the clamped location along the working edge; WorkingContour must be set, or
        /// reading its Geometries throws a NullReferenceException.
        /// </summary>
        public BasicPoint GetWorkingPoint(
            bool forcePreviewSpace = false)
        { return GetWorkingEntityWorking(forcePreviewSpace).ParametricPoint(NormalizeParameter(WorkingEntityLocation)); }

        public BasicPoint GetBasePoint()
        { return GetBaseEntityWorking().ParametricPoint(NormalizeParameter(BaseEntityLocation)); }

        public IBasicGeometry GetWorkingEntityWorking(
            bool forcePreviewSpace = false)
        {
            // In preview space the entity is taken where the preview transform puts it.
            IBasicGeometry entity = workingContour.Geometries[workingEntityIndex];
            if ((forcePreviewSpace || previewSpace) && workingContour.PreviewTransform != null)
                return entity.BuildTransformed(workingContour.PreviewTransform);
            return entity;
        }

        /// <summary>
        /// The base edge is used as stored and is never read through a preview transform;
        /// BaseContour must be set.
        /// </summary>
        public IBasicGeometry GetBaseEntityWorking()
        {
            return baseContour.Geometries[baseEntityIndex];
        }

        public bool SnapValid
        {
            get { return snapValid; }
        }

        /// <summary>
        /// Fields are swapped directly, so no property change is raised or recorded; ResetSnap then
        /// drops the offsets, which were relative to the old base.
        /// </summary>
        public void Switch()
        {
            // The base becomes the part that moves.
            NestContour contour = workingContour;
            workingContour = baseContour;
            baseContour = contour;
            int index = workingEntityIndex;
            workingEntityIndex = baseEntityIndex;
            baseEntityIndex = index;
            int location = workingEntityLocation;
            workingEntityLocation = baseEntityLocation;
            baseEntityLocation = location;
            ResetSnap();
        }

        /// <summary>
        /// The location is clamped first, so 0 becomes 1, 1 becomes 0, and an unset -1 becomes 1.
        /// </summary>
        public void Flip()
        {
            // The working part joins at the other end of its edge.
            WorkingEntityLocation = new Unit.TParameter(1 - NormalizeParameter(WorkingEntityLocation));
            ResetSnap();
        }

        /// <summary>
        /// Clears validity and the offsets straight in the fields, so bindings are not notified and
        /// nothing is recorded.
        /// </summary>
        public void ResetSnap()
        {
            snapValid = false;
            moveX = moveY = moveZ = null;
            rotateX = rotateY = rotateZ = null;
        }


        /// <summary>
        /// Recomputes the transform for the working contour or the given group, marks the snap
        /// valid, and returns the user matrix times the snap matrix. Unlike the stored transform,
        /// the returned matrix leaves out the group offset. OnDeltaTransform fires twice per call:
        /// once inside the recalculation and once here.
        /// </summary>
        public BasicMatrix ApplySnap(
            List<NestContour> optionalGroup = null)
        {
            CalculateWorkingContourTransform(optionalGroup);
            snapValid = true;
            BasicMatrix snap = CalculateUserMatrix() * CalculateSnapMatrix();
            RaiseDeltaTransform(this, snap);
            return snap;
        }

        public BasicVector XAxisBase
        {
            // Unit tangent of the base edge at the clamped location; YAxisBase and both snap axes
            // are built from it.
            get { return GetBaseEntityWorking().ParametricVector(NormalizeParameter(BaseEntityLocation)).Normalized(); }
        }
        public BasicVector ZAxisBase
        {
            get { return BasicVector.UnitZ; }
        }
        public BasicVector YAxisBase
        {
            get { return ZAxisBase * XAxisBase; }
        }


        public BasicVector XAxisWorking
        {
            get {
                return GetWorkingEntityWorking().ParametricVector(NormalizeParameter(WorkingEntityLocation)).Normalized();
            }
        }


        /// <summary>
        /// Same as XAxisWorking, but read through the working contour's preview transform whenever
        /// one exists, whatever previewSpace holds.
        /// </summary>
        public BasicVector XAxisPreviewSpace
        {
            get { return GetWorkingEntityWorking(true).ParametricVector(NormalizeParameter(WorkingEntityLocation)).Normalized(); }
        }


        public BasicVector ZAxisWorking
        {
            get { 
                return BasicVector.UnitZ;
            }
        }


        public BasicVector YAxisWorking
        {
            get { 
                return ZAxisWorking * XAxisWorking;
            }
        }


        /// <summary>
        /// Unit-length lines starting at the joined point and running along each frame axis.
        /// </summary>
        public BasicLine SnapAxisBase1
        {
            get { return new BasicLine(GetBasePoint(), GetBasePoint() + XAxisBase); }
        }


        public BasicLine SnapAxisBase2
        {
            get { return new BasicLine(GetBasePoint(), GetBasePoint() + YAxisBase); }
        }

        public BasicLine SnapAxisWorking1
        {
            get {
                return new BasicLine(GetWorkingPoint(), GetWorkingPoint() + XAxisWorking);
            }
        }


        public BasicLine SnapAxisWorking2
        {
            get { 
                return new BasicLine(GetWorkingPoint(), GetWorkingPoint() + YAxisWorking);
            }
        }


        public double SnapOffset
        {
            get { return snapOffset; }
            set { SetProperty(ref snapOffset, value); }
        }

        private BasicVector GetMainAxisDirection()
        {
            return XAxisBase;
        }

        private BasicVector GetPerpendicularAxisDirection()
        {
            return YAxisBase;
        }

        public bool Snap180
        {
            // Snapping the edges head to tail is the flipped joint.
            get { return NormalizeParameter(WorkingEntityLocation) != NormalizeParameter(BaseEntityLocation); }
            // Flips only when the value differs, so assigning the current value does nothing. For
            // example, with both locations at 0 it reads false; setting true flips the working
            // location to 1, and it then reads true.
            set { if (value != Snap180) Flip(); }
        }

        public BasicMatrix UserTransform
        {
            get { return CalculateUserMatrix(); }
        }


        /// <summary>
        /// The base point and main axis carried through the user matrix only; the snap matrix is
        /// not applied.
        /// </summary>
        public BasicLine MainAxisMoved
        {
            get {
                BasicMatrix m = CalculateUserMatrix();
                return new BasicLine(m.Transform(GetBasePoint()), m.Transform(GetBasePoint() + GetMainAxisDirection()));
            }
        }

        public BasicLine PerpendicularAxisMoved
        {
            get {
                BasicMatrix m = CalculateUserMatrix();
                return new BasicLine(m.Transform(GetBasePoint()), m.Transform(GetBasePoint() + GetPerpendicularAxisDirection()));
            }
        }

        /// <summary>
        /// Without a group, only the working contour gets the matrix. With a group, every listed
        /// contour gets the same matrix, and the working contour moves only if it is in the list.
        /// </summary>
        public void CalculateWorkingContourTransform(
            List<NestContour> optionalGroupBounds = null)
        {
            // The snap, the group's own offset and the user's moves give the working part's
            // transform; the group moves with it.
            BasicMatrix snap = CalculateSnapMatrix();
            BasicMatrix m = BasicMatrix.MakeTranslation(CalculateGroupOffset(snap, optionalGroupBounds)) * CalculateUserMatrix() * snap;
            foreach (NestContour contour in optionalGroupBounds ?? new List<NestContour> { workingContour })
            {
                if (previewSpace)
                    contour.SetPreviewTransform(m);
                else
                    contour.WorkingTransform = m;
            }
            RaiseDeltaTransform(this, m);
        }

        private BasicMatrix CalculateSnapMatrix()
        {
            // The working edge is laid on the base edge, running the other way, so that the parts
            // lie on either side of it; the snap offset keeps them that far apart.
            BasicMatrix faceToFace = BasicMatrix.CreateAngleAxis(180, 0, 0, 1);
            // Shifts along negative Y of the base frame, which is the base edge's in-plane normal.
            BasicMatrix offset = BasicMatrix.MakeTranslation(0, -snapOffset, 0);
            // Applied right to left, as the frames are built: the working frame's inverse brings
            // the working point to the origin with its edge on X, the half turn reverses the edge,
            // the offset moves it off the edge line, and the base frame places it at the base
            // point.
            return GetBaseFrame() * offset * faceToFace * GetWorkingFrame().Inverse();
        }


        /// <summary>
        /// Each group contour's bounds centroid is moved by the snap. A centroid on the negative
        /// side of YAxisBase from the base point needs a push to reach the line, and the largest
        /// push wins: centroids at -4 and -7 along that axis give a push of 7.
        /// </summary>
        private BasicVector CalculateGroupOffset(
            BasicMatrix localSnap,
            List<NestContour> optionalGroupBounds = null)
        {
            // A group is kept clear of the base part along the joint's normal.
            if (optionalGroupBounds == null || baseContour == null)
                return BasicVector.Zero;
            double push = 0;
            BasicPoint basePoint = GetBasePoint();
            foreach (NestContour contour in optionalGroupBounds)
            {
                BoundingBox bounds = contour.WorkingBounds;
                BasicPoint moved = localSnap.Transform(bounds.Centroid);
                double side = (moved - basePoint).Dot(YAxisBase);
                if (side < 0)
                    push = System.Math.Max(push, -side);
            }
            BasicVector ret = YAxisBase * push;
            ClipVector(ref ret, basePoint, basePoint + ret);
            return ret;
        }


        /// <summary>
        /// Returns whether the vector was cut; with a reach of 5, a vector of length 8 becomes
        /// length 5 in the same direction and the result is true.
        /// </summary>
        private bool ClipVector(
            ref BasicVector vector,
            BasicPoint p0,
            BasicPoint p1)
        {
            // A vector shorter than the distance from p0 to p1 is left; a longer one is cut to it.
            double reach = p0.DistanceFrom(p1);
            if (vector.Length <= reach)
                return false;
            vector = vector.Normalized() * reach;
            return true;
}

        /// <summary>
        /// Wrapping the local matrix in the base frame and its inverse means a MoveX of 10 moves 10
        /// mm along the base edge's tangent, and turns pivot about the base point rather than the
        /// origin.
        /// </summary>
        private BasicMatrix CalculateUserMatrix()
        {
            // The user's moves and turns are made in the base frame, about the base point.
            BasicMatrix frame = GetBaseFrame();
            BasicMatrix local = BasicMatrix.MakeTranslation(GetTranslationVector())
                * BasicMatrix.CreateAngleAxis(RotateZ.DoubleValue, 0, 0, 1)
                * BasicMatrix.CreateAngleAxis(RotateY.DoubleValue, 0, 1, 0)
                * BasicMatrix.CreateAngleAxis(RotateX.DoubleValue, 1, 0, 0);
            return frame * local * frame.Inverse();
        }

        public BasicMatrix GetWorkingFrame()
        {
            // Frame at the working point whose axes are the edge tangent, Y built from Z and that
            // tangent, and Z; the edge is read through the preview transform only when
            // previewSpace is set.
            return BasicMatrix.MakeTranslation(new BasicVector(GetWorkingPoint())) * BasicMatrix.TransformSpace(BasicVector.UnitX, BasicVector.UnitY, BasicVector.UnitZ, XAxisWorking, YAxisWorking, ZAxisWorking);
        }

        public BasicMatrix GetBaseFrame()
        {
            return BasicMatrix.MakeTranslation(new BasicVector(GetBasePoint())) * BasicMatrix.TransformSpace(BasicVector.UnitX, BasicVector.UnitY, BasicVector.UnitZ, XAxisBase, YAxisBase, ZAxisBase);
        }



        private static bool AlignVector(
            BasicVector src,
            ref BasicVector dst)
        {
            // The target is turned to point the same way as the source when it points against it.
            if (src.Dot(dst) >= 0)
                return false;
            dst = -dst;
            return true;
        }

        /// <summary>
        /// An unchanged value returns false without notifying or recording; otherwise the old and
        /// new values go into the open transaction, if one is open, before PropertyChanged is
        /// raised.
        /// </summary>
        protected override bool SetProperty<T>(
            ref T storage,
             T value,
             [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
                return false;
            T before = storage;
            storage = value;
            currentChange?.Add(new PropertyStateChange(this, propertyName, before, value));
            RaisePropertyChanged(propertyName);
            return true;
        }

        public bool InTransaction()
        {
            return currentChange != null;
        }

        public void StartTransaction(CompositeStateChange changeList)
        {
            // Replaces any list that is already open; the caller keeps the list and ends recording
            // with EndTransaction.
            currentChange = changeList;
        }

        public void EndTransaction()
        {
            currentChange = null;
        }
        

        public virtual void CancelNullTransactions()
        {
            // Closes the transaction only when it recorded nothing; a transaction holding changes
            // stays open.
            if (currentChange != null && currentChange.NoChange)
                EndTransaction();
        }


        public virtual bool Update(AbstractStateChange change)
        {
            // Points the change at this joint and applies its new value; the change is recorded
            // only if applying succeeded.
            change.target = this;
            if (!Apply(change, false))
                return false;
            currentChange?.Add(change);
            return true;
        }

        public virtual bool Revert(AbstractStateChange change)
        {
            return Apply(change, true);
        }
        public virtual bool Repeat(ref AbstractStateChange change)
        {
            // Applies the new value again; the ref change is not replaced and nothing is recorded.
            return Apply(change, false);
        }
    }
}
