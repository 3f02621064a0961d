using System.Collections.Generic;

namespace ValtaVel
{
    /// <summary>
    /// How coordinates are read and shown: metric, or the older English (inch) convention.
    /// </summary>
    public enum OrdinateConvention
    {
        Metric,
        EnglishDeprecated
    }

    /// <summary>
    /// The drawing's world: its coordinate convention and its named numeric parameters, which take
    /// precedence over the values objects carry themselves.
    /// </summary>
    public class World
    {
        /// <summary>
        /// The world being worked on; null when none is open.
        /// </summary>
        public static World WorkingWorld { get; set; }

        public OrdinateConvention Coordinates { get; set; }

        public Dictionary<string, WorldParameter> WorldParameters { get; } = new Dictionary<string, WorldParameter>();

        public class WorldParameter
        {
            public double numericValue { get; set; }
        }
    }
}
