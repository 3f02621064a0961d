namespace GarteLio
{
    /// <summary>
    /// Sizes of slab images as they are reported to the user.
    /// </summary>
    public static class SlabMath
    {
        /// <summary>
        /// The size of an image of width by height pixels, in megapixels.
        /// </summary>
        public static double ConvertActualToReported(int width, int height)
        {
            return (double)width * height / 1e6;
        }
    }
}
