// Stands in for the DATAQ instruments SDK (dataq.simple), not served here: the device and connect-result types the
// triggers hold. No DATAQ device is ever found here.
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
    }
}
