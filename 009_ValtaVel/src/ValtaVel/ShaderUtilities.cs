using System.Runtime.CompilerServices;

using SlimDX;
using SlimDX.Direct3D9;

namespace ValtaVel
{
    // This is a utility class, used to compile shaders in tools, or embedded resources
    internal static class ShaderUtilities
    {
        /// <summary>
        /// Returns the text of the file at path, for shader source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadFile(string path)
        {
            return System.IO.File.ReadAllText(path);
        }

        /// <summary>
        /// Compiles effect source text for the given device. The result belongs to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Effect CompileShader(Device device, string effect)
        {
            return Effect.FromString(device, effect, ShaderFlags.None);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ShaderUtilities()
        {
        }
    }
}
