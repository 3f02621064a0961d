using GarviZo;

namespace ValtaVel
{
    /// <summary>
    /// A viewport given by its top left and bottom right corners.
    /// </summary>
    public class Viewport2D
    {
        public BasicPoint TopLeft { get; set; }
        public BasicPoint BottomRight { get; set; }
    }
}
