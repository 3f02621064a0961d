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
        /// Null until a joint is assigned.
        /// </summary>
        private JointPropertiesViewModel jointProperties = null;
        public delegate void JointChangedHandler(Joint joint);
        /// <summary>
        /// Backing delegate for the custom add and remove accessors of OnJointChanged.
        /// </summary>
        private JointChangedHandler jointChanged;
        public event JointChangedHandler OnJointChanged
        {
            add { }
            remove { }
        }

        private bool mustCollapse = false;

        public JointProperties()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Wired to the Unloaded event in the XAML.
        /// </summary>
        private void UserControl_Unloaded(object sender, EventArgs e)
        {
            
        }


        private void Joint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// Binds the panel to the given joint.
        /// </summary>
        public void SetJoint(Joint j)
        {
        }

        public void SetJointSupport(SnapSupport s)
        {
        }
    }
}
