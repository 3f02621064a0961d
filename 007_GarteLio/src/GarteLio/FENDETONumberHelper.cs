using System;

namespace GarteLio
{
    public static class FENDETONumberHelper
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A random whole number from min up to, but not including, max.
        /// </summary>
        public static int RandomNumber(int min, int max)
        {
            lock (random)
            {
                return random.Next(min, max);
            }
        }
    }
}
