using System.IO;

namespace PelleVio
{
    /// <summary>
    /// An object that can write itself to a binary stream and be read back, so a test can capture
    /// it and rebuild it (AsTestConstructor gives the captured form as text).
    /// </summary>
    public interface ITestCaptureSupport
    {
        ITestCaptureSupport CreateFrom(BinaryReader reader);

        void BinarySerializeOut(BinaryWriter writer);

        string BinarySerializeOut();

        string AsTestConstructor();
    }
}
