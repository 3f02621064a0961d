using System.IO;

namespace PelleVio
{
    /// <summary>
    /// A value that tests can capture: written out as bytes or as C# text that rebuilds it.
    /// </summary>
    public interface ITestCaptureSupport
    {
        ITestCaptureSupport CreateFrom(BinaryReader reader);
        void BinarySerializeOut(BinaryWriter writer);
        string BinarySerializeOut();
        string AsTestConstructor();
    }
}
