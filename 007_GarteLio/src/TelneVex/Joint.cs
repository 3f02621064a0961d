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
    /// <summary>
    /// Pairs a working contour with a base contour at a joint. It also acts as a state-change
    /// originator, so edits grouped in a CompositeStateChange can be updated, reverted and repeated
    /// through it.
    /// </summary>
    public class Joint: BindableBase, IAbstractStateChangeOriginator
    {
        /// <summary>
        /// Working and base each carry their own entity index and location. The two sides stay
        /// independent until Switch exchanges their roles.
        /// </summary>
        private int workingEntityIndex;
        private int baseEntityIndex;

        /// <summary>
        /// These hold the int form of a TParameter, with -1 standing for a null location.
        /// </summary>
        private int workingEntityLocation;
        private int baseEntityLocation;

        private bool previewSpace;

        private double snapOffset;


        private JointType style;

        /// <summary>
        /// Moves are kept in Unit.Millimeter and rotations in Unit.Degree. The typed units keep
        /// length and angle values from being mixed up when they are passed to ApplyTransform or
        /// ForceAbsoluteTransform.
        /// </summary>
        private Unit.Millimeter moveX;
        private Unit.Millimeter moveY;

        private Unit.Millimeter moveZ;

        private Unit.Degree rotateX;
        private Unit.Degree rotateY;

        private Unit.Degree rotateZ;

        private bool holeSnap;

        private bool snapValid;

        /// <summary>
        /// Holds the composite change that edits are recorded into while a transaction is open.
        /// </summary>
        private CompositeStateChange currentChange;

        public override string ToString()

        {
            return null;
        }

        public BasicPickVector WorkingPickVector
        {
            get { return default(BasicPickVector); }
            set { }
        }


        public Joint()
        {
        }


        public Joint(Joint from)
        {
            

        }


        public void Reset()
        {
        }


        /// <summary>
        /// Signature used by OnDeltaTransform. The only argument is the joint whose transform
        /// changed.
        /// </summary>
        public delegate void DeltaTransformHandler(
            Joint joint);


        public event DeltaTransformHandler OnDeltaTransform;


        private void RaiseDeltaTransform(
            Joint ctl,
            BasicMatrix mtx)
        {
            // The delegate is copied to a local first. A handler removed on another thread between
            // the null check and the call then cannot leave a null to invoke.
            DeltaTransformHandler handler = OnDeltaTransform;
            if ((handler != null))
                handler(this);
        }


        public bool PreviewSpace
        {
            get { return true; }
            set { }
        }

        private BasicVector GetTranslationVector()
        {
            return null;
        }

        public JointType Style
        {
            get { return default(JointType); }
            set { }
        }

        public int WorkingContourID
        {
            get { return 0; }
            set {}
        }
        public int WorkingEntityIndex
        {
            get { return 0; }
            set { }
        }
        public Unit.TParameter WorkingEntityLocation
        {
            get { return new Unit.TParameter(workingEntityLocation); }
            set
            {
                // A null parameter is stored as -1, so -1 is the marker for "no location" on the
                // working side. Any other value is kept as its int conversion.
                if (value == null)
                    workingEntityLocation = -1;
                else
                    workingEntityLocation = (int)value;
            }
        }

        public int BaseContourID
        {
            get { return 0; }
            set { }
        }
        public int BaseEntityIndex
        {
            get { return 0; }
            set { }
        }
        public Unit.TParameter BaseEntityLocation
        {
            get { return new Unit.TParameter(baseEntityLocation); }
            set
            {
                // Same rule as the working side: null becomes -1, and anything else is stored as
                // its int conversion.
                if (value == null)
                    baseEntityLocation = -1;
                else
                    baseEntityLocation = (int)value;
            }
        }

        public bool HoleSnap
        {
            get { return true; }
            set { }
        }

        private Unit.TParameter NormalizeParameter(Unit.TParameter p)
        { return p; }

        public Unit.Millimeter MoveX
        {
            get { return null; }
            set {}
        }
        public Unit.Millimeter MoveY
        {
            get { return null; }
            set { }
        }
        public Unit.Millimeter MoveZ
        {
            get { return null;}
            set { }
        }

        public Unit.Degree RotateX
        {
            get { return null; }
            set{}
        }
        public Unit.Degree RotateY
        {
            get { return null; }
            set { }
        }
        public Unit.Degree RotateZ
        {
            get { return null; }
            set { }
        }


        private double SnapFraction(
            double num3,
            bool SnapValue)
        {
            return 0.0;
        }

        public void ForceAbsoluteTransform(
            Unit.Millimeter x,
            Unit.Millimeter y,
            Unit.Millimeter z,
            Unit.Degree rotX,
            Unit.Degree rotY,
            Unit.Degree rotZ)
        {
            
        }


        /// <summary>
        /// Defaults to a constrained transform. The caller must pass unconstrained = true
        /// explicitly to take the other path.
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
        { return null;}

        public NestContour WorkingContour
        {
            get { return null; }
            set {}
        }

        public NestContour BaseContour
        {
            get { return null; }
            set {}
        }

        public BasicPoint GetWorkingPointPreview()
        { return null; }

        public BasicPoint GetWorkingPoint(
            bool forcePreviewSpace = false)
        { return null; }

        public BasicPoint GetBasePoint()
        { return null; }

        public IBasicGeometry GetWorkingEntityWorking(
            bool forcePreviewSpace = false)
        {
            return null;
        }

        public IBasicGeometry GetBaseEntityWorking()
        {
            return null;
        }

        public bool SnapValid
        {
            get { return true; }
        }

        public void Switch()
        {
        }

        public void Flip()
        {
        }

        public void ResetSnap()
        {
        }


        /// <summary>
        /// The group list is optional, and null is the default when no group of contours takes part
        /// in the snap.
        /// </summary>
        public BasicMatrix ApplySnap(
            List<NestContour> optionalGroup = null)
        {
            return null;
        }

        public BasicVector XAxisBase
        {
            get { return null; }
        }
        public BasicVector ZAxisBase
        {
            get { return null; }
        }
        public BasicVector YAxisBase
        {
            get { return null; }
        }


        public BasicVector XAxisWorking
        {
            get {
                
                return null;
            }
        }


        public BasicVector XAxisPreviewSpace
        {
            get { return null; }
        }


        public BasicVector ZAxisWorking
        {
            get { 
                
                return null;
            }
        }


        public BasicVector YAxisWorking
        {
            get { 
                
                return null;
            }
        }


        public BasicLine SnapAxisBase1
        {
            get { return null; }
        }


        public BasicLine SnapAxisBase2
        {
            get { return null; }
        }

        public BasicLine SnapAxisWorking1
        {
            get {
                return null;
            }
        }


        public BasicLine SnapAxisWorking2
        {
            get { 
               
                return null;
            }
        }


        public double SnapOffset
        {
            get { return 0.0; }
            set { }
        }

        private BasicVector GetMainAxisDirection()
        {
            return null;
        }

        private BasicVector GetPerpendicularAxisDirection()
        {
            return null;
        }

        public bool Snap180
        {
            get { return true; }
            set { }
        }

        public BasicMatrix UserTransform
        {
            get { return null; }
        }


        public BasicLine MainAxisMoved
        {
            get {
                return null;
            }
        }

        public BasicLine PerpendicularAxisMoved
        {
            get {
                return null;
            }
        }

        /// <summary>
        /// The bounds list is optional in the same way as in ApplySnap, with null meaning no group.
        /// </summary>
        public void CalculateWorkingContourTransform(
            List<NestContour> optionalGroupBounds = null)
        {
        }

        private BasicMatrix CalculateSnapMatrix()
        {
            return null;
        }


        private BasicVector CalculateGroupOffset(
            BasicMatrix localSnap,
            List<NestContour> optionalGroupBounds = null)
        {
            return null;
        }


        private bool ClipVector(
            ref BasicVector vector,
            BasicPoint p0,
            BasicPoint p1)
        { return true; }

        private BasicMatrix CalculateUserMatrix()
        {
            return null;
        }

        public BasicMatrix GetWorkingFrame()
        {
            return null;
        }

        public BasicMatrix GetBaseFrame()
        {
            return null;
        }



        /// <summary>
        /// Takes the target as ref, so the caller's vector variable can be replaced, and the result
        /// is reported through the bool.
        /// </summary>
        private static bool AlignVector(
            BasicVector src,
            ref BasicVector dst)
        {
            return true;
        }

        /// <summary>
        /// Overrides the BindableBase setter used by the property setters. The property name comes
        /// from CallerMemberName, so callers must invoke it from inside the property.
        /// </summary>
        protected override bool SetProperty<T>(
            ref T storage,
             T value,
             [CallerMemberName] string propertyName = null)
        {
            return true;
        }

        public bool InTransaction()
        {
            return true;
        }

        /// <summary>
        /// Begins collecting edits into the given composite change. Close it with EndTransaction,
        /// and use InTransaction to query whether one is open.
        /// </summary>
        public void StartTransaction(CompositeStateChange changeList)
        {
        }

        public void EndTransaction()
        {
        }
        

        public virtual void CancelNullTransactions()
        {
            ;
        }


        /// <summary>
        /// Entry points of IAbstractStateChangeOriginator. Update applies a recorded change and
        /// Revert undoes it, each reporting the result as a bool.
        /// </summary>
        public virtual bool Update(AbstractStateChange change)
        {
            return true;
        }

        public virtual bool Revert(AbstractStateChange change)
        {
            return true;
        }
        /// <summary>
        /// The change is passed by ref, so a repeat may hand back a different change object for the
        /// caller to record.
        /// </summary>
        public virtual bool Repeat(ref AbstractStateChange change)
        {
            return true;
        }
    }
}
