using System;
using System.Collections.Generic;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// One stored set of slabtribute values of a vendor product definition version; a null Vendor
    /// marks the vendor-independent values.
    /// </summary>
    public class VendorProductSlabtribute
    {
        public string StorageGUID { get; set; }
        public Dictionary<string, object> Data { get; set; }
        public Vendor Vendor { get; set; }
        public DateTime? StorageDate { get; set; }
        public DateTime TimeStamp { get; set; }
    }

    /// <summary>
    /// A property that a slabtribute definition holds.
    /// </summary>
    public class SlabtributeProperty
    {
        public enum AttributeWizardOptions
        {
            Baked
        }

        public AttributeWizardOptions? WizardOptions { get; set; }
    }

    /// <summary>
    /// A property of a slabtribute definition with its default value.
    /// </summary>
    public class SlabtributePropertyDefinition
    {
        public SlabtributeProperty Property { get; set; }
        public string DefaultValue { get; set; }
    }
}
