namespace ROOT.CIMV2.Win32
{
    /// <summary>
    /// The Win32_Trustee a Win32_ACE entry names (user, group or session), held as the embedded WMI
    /// object it is read from.
    /// </summary>
    public class Trustee
    {
        public Trustee()
        {
        }

        public Trustee(System.Management.ManagementBaseObject theObject)
        {
            LateBoundObject = theObject;
        }

        public System.Management.ManagementBaseObject LateBoundObject { get; }
    }
}
