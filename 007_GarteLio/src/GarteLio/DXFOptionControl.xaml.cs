/*
 * A WPF user control whose markup is loaded by InitializeComponent. It exposes two bool dependency
 * properties, IsReadOnly and NameEditable, so a host can set, style or bind them.
 */
using BitMiracle.LibTiff.Classic;
using System.Windows;
using System.Windows.Controls;


namespace GarteLio
{
    /// <summary>
    /// Interaction logic for DXFOptionControl.xaml
    /// </summary>
    public partial class DXFOptionControl : UserControl
    {
        /// <summary>
        /// Registered with a default of false, so the control starts editable unless a host sets or
        /// binds this value.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(DXFOptionControl), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to true, so the name can be edited unless a host turns this off.
        /// </summary>
        public static readonly DependencyProperty NameEditableProperty = DependencyProperty.Register("NameEditable", typeof(bool), typeof(DXFOptionControl), new PropertyMetadata(true));
        
        public DXFOptionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This wrapper only forwards to GetValue and SetValue. Bindings and styles call SetValue
        /// directly, so any logic added to these accessors would not run for them.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return (bool)GetValue(IsReadOnlyProperty);
            }
            set {
                SetValue(IsReadOnlyProperty, value);
            }
        }

        public bool NameEditable
        {
            get
            {
                return (bool)GetValue(NameEditableProperty);
            }
            set {
                SetValue(NameEditableProperty, value);
            }
        }
    }
}
