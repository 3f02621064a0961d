/*
 * Draws a background image from a GarteLio presentation directory into an Image control and shows
 * the pointer's position over it. The image is rebuilt at the window's current size whenever the
 * directory raises PropertyChanged or the window's size changes, and the handler is removed when
 * the window closes. Pixels are copied into one WriteableBitmap that is reused while the image
 * control keeps its size. The parameterless constructor only loads the XAML.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

namespace SSAdmin;

/// <summary>
/// Interaction logic for PresentationBackgroundImage.xaml
/// </summary>
public partial class PresentationBackgroundImage : Window
{
    private GarteLio.PresentationOptions options;

    /// <summary>
    /// Passed to the directory with every background request.
    /// </summary>
    private GarteLio.PresentationDirectory.PresentationSlab referenceSlab;
    private GarteLio.PresentationDirectory directory;

    /// <summary>
    /// Bitmap shown by the image control, kept between calls so the same buffer is reused while
    /// sizes match.
    /// </summary>
    private System.Windows.Media.Imaging.WriteableBitmap image1;

    public PresentationBackgroundImage()
    {
        InitializeComponent();
    }

    public PresentationBackgroundImage(GarteLio.PresentationDirectory directory, GarteLio.PresentationOptions options, GarteLio.PresentationDirectory.PresentationSlab referenceSlab)
    {
        this.options = options;
        this.referenceSlab = referenceSlab;
        this.directory = directory;

        InitializeComponent();

        this.directory.PropertyChanged += DirectoryOnPropertyChanged;
        Closed += (s, e) => this.directory.PropertyChanged -= DirectoryOnPropertyChanged;
    }

    private void DirectoryOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        CreateBackgroundImage();
    }

    private void CreateBackgroundImage()
    {
        if (double.IsNaN(ActualHeight) || double.IsNaN(ActualWidth)) return;
        // Sizes are truncated to whole pixels, so a dimension of 0.6 counts as 0 and nothing is
        // drawn yet.
        if ((int)ActualHeight <= 0 || (int)ActualWidth <= 0 || (int)image.ActualHeight <= 0 || (int)image.ActualWidth <= 0) return;

        // The background is requested at the window's size, while the copy below uses the image
        // control's size.
        var screenshotPCD = directory.GetBackgroundImage(options, (int)ActualWidth, (int)ActualHeight, referenceSlab);

        if (null != screenshotPCD)
        {
            using (var bmp = screenshotPCD.GetCurrentBitmap(true))
            {
                if (null != bmp)
                {
                    lblLength.Content = $"Length: {bmp.Width}";

                    // A stale size drops the bitmap: if the control grows from 400 to 500 pixels
                    // tall, PixelHeight 400 no longer matches and a new bitmap is made.
                    if (!double.IsNaN(image.ActualHeight) && image1 != null && (int)image.ActualHeight != image1.PixelHeight)
                        image1 = null;

                    if (!double.IsNaN(image.ActualWidth) && image1 != null && (int)image.ActualWidth != image1.PixelWidth)
                        image1 = null;

                    // A new bitmap is made only when needed; pixels are copied on every call.
                    if (null == image1)
                    {
                        image1 = new WriteableBitmap(
                            (int)image.ActualWidth, (int)image.ActualHeight,
                                   96,  // DpiX
                                   96,  // DpiY
                                   System.Windows.Media.PixelFormats.Bgra32, // Pixelformat
                                   null); // palette (not needed)

                        image.Source = image1;
                    }

                    // The back buffer may only be written while locked; the dirty rectangle covers
                    // the whole bitmap so all of it is redrawn on Unlock.
                    image1.Lock();

                    // The buffer size passed is height times stride, for example 300 rows at a
                    // 1600-byte stride gives 480000 bytes.
                    bmp.CopyPixels(new Int32Rect(0, 0, image1.PixelWidth, image1.PixelHeight), image1.BackBuffer, image1.PixelHeight * image1.BackBufferStride, image1.BackBufferStride);

                    image1.AddDirtyRect(new Int32Rect(0, 0, image1.PixelWidth, image1.PixelHeight));

                    image1.Unlock();
                }
                else
                {
                    // With no bitmap the image is cleared rather than keeping the previous
                    // picture.
                    image.Source = null;
                }

                // The source is disposed after every update; bmp is disposed afterwards when the
                // using block ends.
                screenshotPCD?.Dispose();  // free up memory after each update
            }
        }
        else
        {
            image.Source = null;
        }
    }

    private void PresentationBackgroundImage_OnSizeChanged(object sender, RoutedEventArgs e)
    {
        CreateBackgroundImage();
    }

    /// <summary>
    /// The pointer's place over the image, in its pixels.
    /// </summary>
    private void image_MouseMove(object sender, RoutedEventArgs e)
    {
        if (e is System.Windows.Input.MouseEventArgs mouse)
        {
            var point = mouse.GetPosition(image);
            // Casting truncates the coordinates, so a position of 12.7 shows as 12.
            lblX.Content = $"X: {(int)point.X}";
            lblY.Content = $"Y: {(int)point.Y}";
        }
    }
}
