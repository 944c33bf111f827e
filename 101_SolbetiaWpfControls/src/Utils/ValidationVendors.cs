namespace Solbetia.WpfControls.Utils
{
    /// <summary>
    /// Vendor ids of the library's VENDOR_ID column that validation treats apart (the same id as
    /// the IDS_CISCO_VENDOR_ID resource).
    /// </summary>
    public enum ValidationVendors
    {
        CiscoSystem = 88
    }
}
