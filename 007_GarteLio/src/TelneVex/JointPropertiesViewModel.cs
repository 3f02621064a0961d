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
    /// zero (millimetres or degrees) and every setter does nothing.
    /// </summary>
    public class JointPropertiesViewModel : BindableBase
    {
        #region Construction

        public JointPropertiesViewModel()
        {
            flipJoint = new DelegateCommand(() => joint?.Flip());
            switchJoint = new DelegateCommand(() => joint?.Switch());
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
                    OnPropertyChanged((string)null);
                }
            }
        }

        /// <summary>
        /// Only joint property names in this list are forwarded to bindings; any other name a joint
        /// raises is dropped.
        /// </summary>
        readonly List<string> joinerProperties = new List<string>(){"RotateX", "RotateY", "RotateZ", "MoveX", "MoveY", "MoveZ"};

		public JointType Style
        {
            get { return joint == null ? JointType.Butt : joint.Style; }
            set
            {
                if (joint == null || joint.Style == value) return;

                joint.Style = value;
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

        /// <summary>
        /// The moves and turns can be edited while there is a joint to edit.
        /// </summary>
        public bool MoveXActive { get { return joint != null; } }
        public bool MoveYActive { get { return joint != null; } }
        public bool MoveAActive { get { return joint != null; } }
        public bool RotateXActive { get { return joint != null; } }
        public bool RotateYActive { get { return joint != null; } }
        public bool RotateZActive { get { return joint != null; } }

        public Measurement MoveX
        {
            get { return joint == null ? new Measurement(new GarviZo.Unit.Millimeter(0)) : new Measurement(joint.MoveX); }
            set
            {
                if (joint == null) return;
                // The value is converted to the joint's own unit before it reaches the joint,
                // whatever unit the binding supplied.
                joint.MoveX = (GarviZo.Unit.Millimeter)((UnitOfMeasurement)value).ConvertTo(typeof(GarviZo.Unit.Millimeter));
            }
        }
        public Measurement MoveY
        {
            get { return joint == null ? new Measurement(new GarviZo.Unit.Millimeter(0)) : new Measurement(joint.MoveY); }
            set
            {
                if (joint == null) return;
                // The value is converted to the joint's own unit before it reaches the joint,
                // whatever unit the binding supplied.
                joint.MoveY = (GarviZo.Unit.Millimeter)((UnitOfMeasurement)value).ConvertTo(typeof(GarviZo.Unit.Millimeter));
            }
        }
        public Measurement MoveZ
        {
            get { return joint == null ? new Measurement(new GarviZo.Unit.Millimeter(0)) : new Measurement(joint.MoveZ); }
            set
            {
                if (joint == null) return;
                // The value is converted to the joint's own unit before it reaches the joint,
                // whatever unit the binding supplied.
                joint.MoveZ = (GarviZo.Unit.Millimeter)((UnitOfMeasurement)value).ConvertTo(typeof(GarviZo.Unit.Millimeter));
            }
        }

        public Measurement RotateX
        {
            get { return joint == null ? new Measurement(new GarviZo.Unit.Degree(0)) : new Measurement(joint.RotateX); }
            set
            {
                if (joint == null) return;
                // The value is converted to the joint's own unit before it reaches the joint,
                // whatever unit the binding supplied.
                joint.RotateX = (GarviZo.Unit.Degree)((UnitOfMeasurement)value).ConvertTo(typeof(GarviZo.Unit.Degree));
            }
        }
        public Measurement RotateY
        {
            get { return joint == null ? new Measurement(new GarviZo.Unit.Degree(0)) : new Measurement(joint.RotateY); }
            set
            {
                if (joint == null) return;
                // The value is converted to the joint's own unit before it reaches the joint,
                // whatever unit the binding supplied.
                joint.RotateY = (GarviZo.Unit.Degree)((UnitOfMeasurement)value).ConvertTo(typeof(GarviZo.Unit.Degree));
            }
        }
        public Measurement RotateZ
        {
            get { return joint == null ? new Measurement(new GarviZo.Unit.Degree(0)) : new Measurement(joint.RotateZ); }
            set
            {
                if (joint == null) return;
                // The value is converted to the joint's own unit before it reaches the joint,
                // whatever unit the binding supplied.
                joint.RotateZ = (GarviZo.Unit.Degree)((UnitOfMeasurement)value).ConvertTo(typeof(GarviZo.Unit.Degree));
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
                    OnPropertyChanged((string)null);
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

            Style = joint.Style;
        }
        /// <summary>
        /// Lets go of the joint: it no longer notifies here, and every binding shows no joint.
        /// </summary>
        private void ClearNativeJoint()
        {
            Joint = null;
            OnPropertyChanged((string)null);
        }
        #endregion
    }
}
