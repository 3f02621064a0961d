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
        /// The photostation's crop rule: the left corners lie left of the lower-right corner and
        /// the lower one below the upper one.
        /// </summary>
        public bool IsValid()
        {
            return new GarteLio.GallevanDatabase.PhotostationParameters { UpperLeft = UpperLeft, LowerLeft = LowerLeft, LowerRight = LowerRight }.CropBoundaryValid();
        }

        public override string ToString()
        {
            return $"{Name}: {UpperLeft}, {UpperRight}, {LowerRight}, {LowerLeft}";
        }
    }
}
