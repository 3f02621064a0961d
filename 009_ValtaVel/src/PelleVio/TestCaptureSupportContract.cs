/*
 * Gives ITestCaptureSupport types a Base64 text form. The string overload of BinarySerializeOut
 * runs the writer overload over a MemoryStream and encodes the bytes, which AsTestConstructor
 * returns. Here the writer overload writes nothing and CreateFrom returns null.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace PelleVio
{
    public abstract class TestCaptureSupportContract : ITestCaptureSupport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITestCaptureSupport CreateFrom(BinaryReader reader)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ITestCaptureSupport.BinarySerializeOut(BinaryWriter writer)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string ITestCaptureSupport.BinarySerializeOut()
        {
            using (var stream = new MemoryStream())
            {
                // The writer is disposed before ToArray so its buffered bytes reach the stream;
                // ToArray still works on the closed MemoryStream.
                using (var writer = new BinaryWriter(stream))
                {
                    ((ITestCaptureSupport)this).BinarySerializeOut(writer);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        {
            return $"{((ITestCaptureSupport)this).BinarySerializeOut()}";
        }
    }
}
