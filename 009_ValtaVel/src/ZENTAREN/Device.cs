using System.Runtime.CompilerServices;
using DirectShowLib;

namespace ZENTAREN
{
    public struct Device
    {
        private string name;

        private string devicePath;

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return name;
            }
        }
        public string DevicePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return devicePath;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device(string name, string devicePath)
        {
            // A struct constructor must assign every field; clearing this first satisfies that
            // before the fields are set.
            this = default;
            this.name = name;
            this.devicePath = devicePath;
        }
    }
}
