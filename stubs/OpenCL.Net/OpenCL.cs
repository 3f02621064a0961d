// Stands in for OpenCL.Net, not served here: the handle types the mask generator holds. There is no OpenCL device here,
// so no handle is ever made; each stays at its default (invalid) value.
using System;

namespace OpenCL.Net
{
    public struct Context { public bool IsValid() => false; }

    public struct Device { public bool IsValid() => false; }

    public struct CommandQueue { public bool IsValid() => false; }

    public struct Program { public bool IsValid() => false; }

    public struct Kernel { public bool IsValid() => false; }
}
