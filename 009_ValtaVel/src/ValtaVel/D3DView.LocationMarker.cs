using System.Drawing;
using GarviZo;

namespace ValtaVel
{
    public partial class D3DView
    {
        /// <summary>
        /// How far the active camera stands from what it looks at.
        /// </summary>
        public double CameraZDistance { get { return activeCamera != null ? activeCamera.Distance : 0; } }

        /// <summary>
        /// Draws a location marker (a cross) of the given size at the point, in the colour with the
        /// given opacity (0 to 1).
        /// </summary>
        public void DrawLocationMarker(BasicPoint location, double size, float opacity, Color color)
        {
            SetColor(Color.FromArgb((int)(opacity * 255), color));
            Render(location, (float)size, Styles.PointStyle.Cross);
        }
    }
}
