using GarteLio;

namespace TelneVex
{
    /// <summary>
    /// A contour left out of the collision check, with the reason it was left out.
    /// </summary>
    internal class CollisionExcludedNestContour
    {
        public CollisionExcludedNestContour(NestContour contour, string reason)
        {
            Contour = contour;
            Reason = reason;
        }

        public NestContour Contour { get; }

        public string Reason { get; }
    }
}
