namespace Imaging
{
    /// <summary>
    /// The centroid of the pixels of an image that are neither fully transparent nor of its
    /// background colour.
    /// </summary>
    public class Centroider
    {
        private readonly EditableBitmap image;

        public Centroider(EditableBitmap image)
        {
            this.image = image;
        }

        /// <summary>
        /// The mean pixel position of the counted pixels; (0, 0) when there are none.
        /// </summary>
        public CentroidStatistics ComputeStatistics()
        {
            double sumX = 0, sumY = 0;
            long count = 0;
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    if (image.GetPixel(x, y).A != 0 && image.GetPixel(x, y).ToArgb() != image.DefaultBackgroundColor.ToArgb())
                    {
                        sumX += x;
                        sumY += y;
                        count++;
                    }
            return new CentroidStatistics { CentroidX = count > 0 ? sumX / count : 0, CentroidY = count > 0 ? sumY / count : 0 };
        }
    }

    public class CentroidStatistics
    {
        public double CentroidX { get; set; }

        public double CentroidY { get; set; }
    }
}
