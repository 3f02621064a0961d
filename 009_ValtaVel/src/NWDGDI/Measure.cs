using GarviZo;

namespace NWDGDI
{
    public static class Measure
    {
        /// <summary>
        /// Sets m to the transform from texel coordinates (u, v) to world coordinates: each texel
        /// is texelSize wide, and texel (0, 0) lies at (originX, originY).
        /// </summary>
        public static void UVToXY(ref BasicMatrix m, double originX, double originY, float texelSize)
        {
            m = BasicMatrix.MakeTranslation(originX, originY, 0).Multiply(BasicMatrix.MakeScale(texelSize, texelSize, 1));
        }
    }
}
