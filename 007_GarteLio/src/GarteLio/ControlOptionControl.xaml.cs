/*
 * WPF user control whose code-behind only loads its XAML and exposes a bindable IsReadOnly flag.
 */
using FENDETO;
using ObveRex;
using GarteLio;
using System.Windows;
using Telerik.Windows.Controls;



namespace GarteLio
{
    /// <summary>
    /// Interaction logic for ControlOptionControl.xaml
    /// </summary>
    public partial class ControlOptionControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registered as a dependency property so IsReadOnly can be bound or styled; it defaults to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
                                     "IsReadOnly",
                                     typeof( bool ),
                                     typeof( ControlOptionControl ),
                                     new PropertyMetadata(false));

        private bool occurTime = true;

        public ControlOptionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes go through GetValue and SetValue so that bindings and styles stay in
        /// effect.
        /// </summary>
        public bool IsReadOnly
        {            
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
    }
}
