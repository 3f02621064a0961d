using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace RenveNex
{
    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton, IComponentConnector
    {
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(string), typeof(ToggleButton), new PropertyMetadata(string.Empty));

        private bool _contentLoaded;

        public ToggleButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Status of Button (Text)
        /// </summary>
        public string Status
        {
            get
            {
                return (string)GetValue(StatusProperty);
            }
            set
            {
                SetValue(StatusProperty, value);
            }
        }


        private void ButtonRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void ButtonRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = null;
        }
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            // There is no markup for this button: the root is the button itself.
            if (_contentLoaded)
                return;
            ((IComponentConnector)this).Connect(1, this);
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                ((UIElement)target).MouseEnter += ButtonRoot_MouseEnter;
                ((UIElement)target).MouseLeave += ButtonRoot_MouseLeave;
            }
            _contentLoaded = true;
        }
    }
}
