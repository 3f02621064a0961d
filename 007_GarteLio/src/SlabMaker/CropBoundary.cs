using System.Drawing;

namespace SlabMaker
{
    /// <summary>
    /// Rectangle
    /// 
    /// Named rectangular cropping area. Starting point always upper-left
    /// </summary>
    public class CropBoundary
    {
        public string Name { get; set; }
        public Point UpperLeft { get; set; }
        public Point LowerLeft { get; set; }
        public Point UpperRight { get; set; }
        public Point LowerRight { get; set; }

        public CropBoundary() { }

        /// <summary>
        /// The arguments go in order ul, ll, ur, lr, which is not clockwise.
        /// </summary>
        public CropBoundary(string name, Point ul, Point ll, Point ur, Point lr)
        {
            this.Name = name;
            this.UpperLeft = ul;
            this.LowerLeft = ll;
            this.UpperRight = ur;
            this.LowerRight = lr;
        }

        /// <summary>
        /// Always returns true, whatever the corners are.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        public override string ToString()
        {
            return null;
        }
    }
}
