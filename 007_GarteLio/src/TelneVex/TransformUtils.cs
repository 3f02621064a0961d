namespace TelneVex
{
    using ObtaNor.TelneVex.Properties;

    using GarviZo;
    using FenreLor;

    /// <summary>
    /// Every method here currently returns null, so callers must cope with a null matrix.
    /// </summary>
    public static class TransformUtils
    {
        public static BasicMatrix GetPointTranslationTransform(Pick from, Pick to)
        {            
            return null;
        }

        public static BasicMatrix GetForceParallelTransform(Pick from, Pick to, BasicPoint pivot)
        {
            return null;
        }

        public static BasicMatrix GetMarginTransform(Pick source, double margin)
        {           
            return null;
        }
    }
}
