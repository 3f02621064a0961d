using GarviZo;
using System.Windows;
using System.Windows.Input;
using Unit = GarviZo.Unit;

namespace SlabMaker
{
    public partial class D2ThicknessDialog : Window
    {
        /// <summary>
        /// Private setter, so the value can only be set from inside the dialog.
        /// </summary>
        public Measurement SlabThickness { get; private set; }

        /// <summary>
        /// The current thickness is optional; null is allowed.
        /// </summary>
        public D2ThicknessDialog(Unit.Millimeter current = null)
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Wired to PreviewKeyDown, so it sees each key before the text box does.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
