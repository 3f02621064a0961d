// Stands in for the DATAQ instruments SDK (dataq.simple), not served here: the device and result types the trigger
// names. No DATAQ device is ever found here.
namespace dataq.simple
{
    public enum ConnectResultCode
    {
        Success,
        DeviceNotFound,
        DeviceInUse,
        Failed
    }

    public class DataqDevice
    {
        /// <summary>The attached devices: none here.</summary>
        public static DataqDevice[] GetDeviceList() => new DataqDevice[0];

        public string SerialNumber { get; set; }

        public ConnectResultCode Connect() => ConnectResultCode.DeviceNotFound;

        public void Disconnect() { }
    }
}
