// Stands in for the DATAQ instruments SDK (dataq.simple), not served here: the device and connect-result types the
// triggers hold and the calls they make. No DATAQ device is ever found here: the discovery lists none.
namespace dataq.simple
{
    public enum ConnectResultCode
    {
        Success,
        Failed
    }

    public class DataqDevice
    {
        internal DataqDevice() { }

        public ConnectResultCode Connect() => ConnectResultCode.Failed;

        /// <summary>The levels of the digital inputs, one bit an input.</summary>
        public short[] ReadDigitalInputs() => new short[1];

        public void Disconnect() { }
    }

    public static class Discovery
    {
        /// <summary>The devices attached: none here.</summary>
        public static DataqDevice[] AllDevices() => new DataqDevice[0];
    }
}
