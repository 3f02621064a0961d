/*
 * A Button subclass that adds an Image dependency property holding an ImageSource. Its XAML
 * decides how that image is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarteLio
{
    /// <summary>
    /// Button which can display an <see cref="Image"/> instead of content.
    /// </summary>
    public partial class ImageButton : Button
    {
        /// <summary>
        /// Registered without metadata, so Image defaults to null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(ImageButton));

        public ImageButton()
        {
            InitializeComponent();
        }

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
