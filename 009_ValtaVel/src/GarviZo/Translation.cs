namespace GarviZo
{
    /// <summary>
    /// A move by a vector, as a matrix is built from it.
    /// </summary>
    public class Translation
    {
        public BasicVector Vector { get; private set; }

        public static Translation FromVector(BasicVector v) { return new Translation { Vector = v }; }
    }
}
