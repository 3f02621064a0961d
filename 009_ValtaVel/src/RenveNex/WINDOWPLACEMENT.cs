/*
 * Sequential-layout mirror of the Win32 WINDOWPLACEMENT structure for interop. Win32 expects
 * length to hold the structure's marshaled size.
 */
using System;
using System.Runtime.InteropServices;

namespace RenveNex
{
    [Serializable(), StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public Int32 length;
        public Int32 flags;
        public Int32 showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}
