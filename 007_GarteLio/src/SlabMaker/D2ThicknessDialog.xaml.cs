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
            if (null != current)
                txtSlabThickness.Text = Unit.UnitsExtensions.ToString(current);
            txtSlabThickness.Focus();
        }

        /// <summary>
        /// Text that reads as no measurement keeps the dialog open.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            Measurement thickness = new Measurement(txtSlabThickness.Text);
            if (double.IsNaN(thickness.Value.Datum))
                return;
            SlabThickness = thickness;
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Wired to PreviewKeyDown, so it sees each key before the text box does: Enter accepts the
        /// thickness typed.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                OKButton_Click(sender, e);
            }
        }
    }
}
