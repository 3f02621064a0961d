// Stands in for OpenCL.Net, not served here: the handle types the mask generator holds and the platform query it starts
// with. There is no OpenCL device here: the query finds no platform, so no handle is ever made; each stays at its default
// (invalid) value.
namespace OpenCL.Net
{
    public struct Context { }

    public struct Device { }

    public struct CommandQueue { }

    public struct Program { }

    public struct Kernel { }

    public struct Platform { }

    public enum ErrorCode
    {
        Success = 0
    }

    public static class Cl
    {
        /// <summary>
        /// The OpenCL platforms installed: none here.
        /// </summary>
        public static Platform[] GetPlatformIDs(out ErrorCode error)
        {
            error = ErrorCode.Success;
            return new Platform[0];
        }
    }
}
