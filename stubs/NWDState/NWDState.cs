// Stands in for the NWDState library, not served here: the digitizer set-up the Bluetooth scanner is programmed
// with, the connection status it reports and the library's reference pictures. Only the members the project's
// files call; nothing is programmed and the pictures are not shipped (null).
using System.Windows.Media.Imaging;

namespace NWDState
{
    /// <summary>
    /// A digitizer set-up the scanner is programmed with.
    /// </summary>
    public class DigitizerSetup
    {
        public string Name { get; set; }
    }

    public static class QueryDigitizerSetup
    {
        public static DigitizerSetup BlueToothProgramDigitizerSetup { get; } = new DigitizerSetup { Name = "BlueToothProgram" };
    }

    public static class ReferenceResource
    {
        public static BitmapSource DigitizerConnected => null;
    }
}

namespace NWDState.Bluetooth
{
    /// <summary>
    /// The state of the Bluetooth link to the scanner.
    /// </summary>
    public enum ConnectionStatus
    {
        Disconnected,
        Connected
    }
}
