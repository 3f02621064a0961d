namespace ROOT.CIMV2.Win32
{
    /// <summary>
    /// The Win32_Trustee a Win32_ACE entry names (user, group or session). No member of it is
    /// read yet.
    /// </summary>
    public class Trustee
    {
    }
}
