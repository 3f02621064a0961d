using System;
using System.Collections.Generic;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using System.Linq;
using GarviZo;

namespace TelneVex
{
    /// <summary>
    /// Exposes one joint's offsets and rotations for binding; with no joint, every getter returns
    /// zero in document units and every setter does nothing.
    /// </summary>
    public class JointPropertiesViewModel : BindableBase
    {
        #region Construction

        public JointPropertiesViewModel()
        {
        }

        #endregion
        
        #region Properties

        private int hoverPick;
        /// <summary>
        /// The setter raises no change notification, so bindings only see a new value when another
        /// property change refreshes everything.
        /// </summary>
        public int HoverPick
        {
            get { return hoverPick; }
            set { hoverPick = value; }
        }

        private Joint joint;
        public Joint Joint
        {
            get { return joint; }
            // Unhooks the old joint before hooking the new one so a replaced joint can no longer
            // push notifications here. Passing null detaches without raising a refresh.
            set
            {
                if (joint != null)
                    joint.PropertyChanged -= OnJointPropertyChanged;
                joint = value;
                if (joint != null)
                {
                    joint.PropertyChanged += OnJointPropertyChanged;
                    // A null name tells WPF that every property changed, so all bound fields
                    // reload from the new joint.
                    OnPropertyChanged(null);
                }
            }
        }

        /// <summary>
        /// Only joint property names in this list are forwarded to bindings; any other name a joint
        /// raises is dropped.
        /// </summary>
        readonly List<string> joinerProperties = new List<string>(){"Rotate X", "Rotate Y", "Rotate Z", "X", "Y", "A"};

		public JointType Style
        {
            get { return joint == null ? JointType.Manual : joint.Type; }
            set
            {
                if (joint == null || joint.Type == value) return;

                // Switching to Auto first centers the joint on the part's first build along X, Y
                // and A. Without a first build the request is ignored and the type stays as it
                // was.
                if (value == JointType.Auto && joint.Part.Build.FirstBuild != null)
                {
                    joint.Build.DimensionLocateByCenter(Axis.X, joint.Part.Build.FirstBuild.X);
                    joint.Build.DimensionLocateByCenter(Axis.Y, joint.Part.Build.FirstBuild.Y);
                    joint.Build.DimensionLocateByCenter(Axis.A, joint.Part.Build.FirstBuild.A);

                    joint.Type = value;
                }
                else if (value == JointType.Manual)
                {
                    joint.Type = value;
                }
            }
        }

        ICommand flipJoint;
        public ICommand FlipJoint
        {
            get { return flipJoint; }
            set { flipJoint = value; }
        }

        ICommand switchJoint;
        public ICommand SwitchJoint
        {
            get { return switchJoint; }
            set { switchJoint = value; }
        }

        public bool MoveXActive { get { return true; } }
        public bool MoveYActive { get { return true; } }
        public bool MoveAActive { get { return true; } }
        public bool RotateXActive { get { return true; } }
        public bool RotateYActive { get { return true; } }
        public bool RotateZActive { get { return true; } }

        public Measurement MoveX
        {
            // MoveZ reads and writes axis A, not Z, while RotateZ uses axis Z.
            get { return joint == null ? new Measurement(0, Unit.Document) : joint.Build.MeasureLocateByCenter(Axis.X); }
            set
            {
                if (joint == null) return;
                // The value is converted to document units before it reaches the build, whatever
                // unit the binding supplied.
                joint.Build.DimensionLocateByCenter(Axis.X, value.In(Unit.Document));
            }
        }
        public Measurement MoveY
        {
            get { return joint == null ? new Measurement(0, Unit.Document) : joint.Build.MeasureLocateByCenter(Axis.Y); }
            set
            {
                if (joint == null) return;
                joint.Build.DimensionLocateByCenter(Axis.Y, value.In(Unit.Document));
            }
        }
        public Measurement MoveZ
        {
            get { return joint == null ? new Measurement(0, Unit.Document) : joint.Build.MeasureLocateByCenter(Axis.A); }
            set
            {
                if (joint == null) return;
                joint.Build.DimensionLocateByCenter(Axis.A, value.In(Unit.Document));
            }
        }

        public Measurement RotateX
        {
            get { return joint == null ? new Measurement(0, Unit.Document) : joint.Build.MeasureRotateByCenter(Axis.X); }
            set
            {
                if (joint == null) return;
                joint.Build.DimensionRotateByCenter(Axis.X, value.In(Unit.Document));
            }
        }
        public Measurement RotateY
        {
            get { return joint == null ? new Measurement(0, Unit.Document) : joint.Build.MeasureRotateByCenter(Axis.Y); }
            set
            {
                if (joint == null) return;
                joint.Build.DimensionRotateByCenter(Axis.Y, value.In(Unit.Document));
            }
        }
        public Measurement RotateZ
        {
            get { return joint == null ? new Measurement(0, Unit.Document) : joint.Build.MeasureRotateByCenter(Axis.Z); }
            set
            {
                if (joint == null) return;
                joint.Build.DimensionRotateByCenter(Axis.Z, value.In(Unit.Document));
            }
        }


        private void RaiseJoinerPropertyChanged(string name)
        {
            if (joinerProperties.Contains(name))
                OnPropertyChanged(name);
        }

        SnapSupport snap;
        public SnapSupport Snap
        {
            get { return snap; }
            set
            {
                if (snap != null)
                    snap.Refreshed -= OnSnapRefreshed;
                snap = value;
                if (snap != null)
                {
                    snap.Refreshed += OnSnapRefreshed;
                    // A new snap can change every displayed value, so all bindings are refreshed
                    // at once.
                    OnPropertyChanged(null);
                }
            }
        }

        #endregion

        #region Event Handlers
        private void OnSnapRefreshed(object sender, EventArgs e)
        {
            if (snap == null) return;
            // Each assignment goes through the property setter, so a null joint makes these copies
            // do nothing.
            MoveX = snap.MeasureX;
            MoveY = snap.MeasureY;
            MoveZ = snap.MeasureA;
            OnPropertyChanged("SnapTolerance");
        }

        private void OnJointPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Guards against a notification arriving after the joint was cleared.
            if (joint == null) return;
            RaiseJoinerPropertyChanged(e.PropertyName);
        }
        #endregion

        #region Private Helpers
        private void SyncStyleFromJoint()
        {
            if (joint == null) return;

            Style = joint.Type;
        }
        private void ClearNativeJoint()
        {
        }
        #endregion
    }
}
