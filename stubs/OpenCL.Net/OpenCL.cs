// Stands in for OpenCL.Net, not served here: the handle types the mask generator holds. There is no OpenCL device here,
// so no handle is ever made; each stays at its default (invalid) value.
namespace OpenCL.Net
{
    public struct Context { }

    public struct Device { }

    public struct CommandQueue { }

    public struct Program { }

    public struct Kernel { }
}
