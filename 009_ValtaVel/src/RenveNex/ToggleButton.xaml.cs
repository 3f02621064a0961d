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
        }

        /// <summary>
        /// Status of Button (Text)
        /// </summary>
        public string Status
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


        private void ButtonRoot_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void ButtonRoot_MouseLeave(object sender, MouseEventArgs e)
        {
        }
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }
}
