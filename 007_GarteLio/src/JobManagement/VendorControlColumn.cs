namespace JobManagement
{
    /// <summary>
    /// The vendor grid's first columns, by index: the vendor's name, then its ID.
    /// </summary>
    public enum VendorControlColumn
    {
        Vendor,
        VendorID
    }
}
