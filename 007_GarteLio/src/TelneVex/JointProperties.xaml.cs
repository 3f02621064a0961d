/*
 * Code-behind for a panel that edits one joint through a JointPropertiesViewModel, which is
 * created and set as the DataContext on first need. SetJoint moves the PropertyChanged
 * subscription from the old joint to the new one, and each joint property change is passed on to
 * OnJointChanged listeners. Unloading unsubscribes and clears both the joint and the snap support.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GarteLio;
using System.Dynamic;
using static TelneVex.Joint;

namespace TelneVex
{
    /// <summary>
    /// Interaction logic for JointProperties.xaml
    /// </summary>
    public partial class JointProperties : UserControl
    {
        /// <summary>
        /// Null until Model() first runs; Unloaded returns early while it is still null.
        /// </summary>
        private JointPropertiesViewModel jointProperties = null;
        public delegate void JointChangedHandler(Joint joint);
        /// <summary>
        /// Backing delegate for OnJointChanged; the explicit add and remove keep it private.
        /// </summary>
        private JointChangedHandler jointChanged;
        public event JointChangedHandler OnJointChanged
        {
            add { jointChanged += value; }
            remove { jointChanged -= value; }
        }

        private bool mustCollapse = false;

        public JointProperties()
        {
            InitializeComponent();
            
        }

        private void UserControl_Unloaded(object sender, EventArgs e)
        {
            // The panel lets go of its joint and snap support when it leaves the screen.
            if (jointProperties == null)
                return;
            if (jointProperties.Joint != null)
                jointProperties.Joint.PropertyChanged -= Joint_PropertyChanged;
            jointProperties.Joint = null;
            jointProperties.Snap = null;
        }


        private void Joint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender is the joint that SetJoint subscribed to, hence the cast.
            jointChanged?.Invoke((Joint)sender);
        }


        public void SetJoint(Joint j)
        {
            JointPropertiesViewModel model = Model();
            // Unsubscribing the old joint first stops it from still raising OnJointChanged;
            // passing null clears the panel.
            if (model.Joint != null)
                model.Joint.PropertyChanged -= Joint_PropertyChanged;
            model.Joint = j;
            if (j != null)
                j.PropertyChanged += Joint_PropertyChanged;
        }

        public void SetJointSupport(SnapSupport s)
        {
            Model().Snap = s;
        }

        /// <summary>
        /// The panel's view model, made and bound on first use.
        /// </summary>
        private JointPropertiesViewModel Model()
        {
            if (jointProperties == null)
            {
                jointProperties = new JointPropertiesViewModel();
                DataContext = jointProperties;
            }
            return jointProperties;
        }
    }
}
