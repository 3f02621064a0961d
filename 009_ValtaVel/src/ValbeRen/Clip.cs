using System.Numerics;
using GarviZo;
using PririRen;

namespace ValbeRen
{
    /// <summary>
    /// Computes the shadow of a Line on another Line (currently can only project onto a Plane)
    /// </summary>
    public static class Clip
    {
    }
}
