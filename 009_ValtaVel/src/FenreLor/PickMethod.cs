using GarviZo;
using PririRen;
using ValtaVel;

namespace FenreLor
{
    /// <summary>
    /// How a geometry answers a hit: the view it was made in, its world position, the view index
    /// and the options of the pick.
    /// </summary>
    public delegate Pick PickMethod(PickHit hit, int view, object options);

    public class PickHit
    {
        public D3DView renderer;
        public BasicPoint worldPosition;
    }

    public static class PickMethodExtensions
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IBasicGeometry, PickMethod> pickMethods
            = new System.Runtime.CompilerServices.ConditionalWeakTable<IBasicGeometry, PickMethod>();

        extension(IBasicGeometry geometry)
        {
            /// <summary>
            /// The geometry's own pick method; null when it is picked the usual way.
            /// </summary>
            public PickMethod pick
            {
                get { return pickMethods.TryGetValue(geometry, out PickMethod method) ? method : null; }
                set
                {
                    pickMethods.Remove(geometry);
                    if (value != null) pickMethods.Add(geometry, value);
                }
            }
        }
    }
}
