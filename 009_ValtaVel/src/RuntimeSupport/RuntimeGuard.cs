/*
 * Holds an empty Initialize method, an empty constructor and a private static enabled flag.
 * NoInlining keeps calls to them as real calls.
 */
using System.Runtime.CompilerServices;

namespace RuntimeSupport
{
    internal class RuntimeGuard
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeGuard()
        {
        }

        private static bool enabled;
    }

}
