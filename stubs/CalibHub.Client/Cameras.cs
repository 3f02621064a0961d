// Stands in for the Basler camera wrappers (CalibHub.Client), not served here: the focus camera lookup and the window
// that shows a taken image. There is no camera here: the lookup finds none.
using System.Windows;

namespace CalibHub.Client.Cameras
{
    /// <summary>A Basler camera. None is ever found here.</summary>
    public class Basler
    {
        private Basler() { }
    }
}

namespace CalibHub.Client
{
    public static class Base
    {
        /// <summary>The focus camera, or null when none is attached: always null here.</summary>
        public static Cameras.Basler GetFocusCameraWithExceptionHandle() => null;
    }
}

namespace CalibHub.Client.Templates
{
    /// <summary>A window that shows the image its DataContext offers.</summary>
    public class DisplayImageView : Window { }
}
