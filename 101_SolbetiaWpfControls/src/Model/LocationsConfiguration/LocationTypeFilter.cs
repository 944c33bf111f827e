namespace Solbetia.WpfControls.Model.LocationsConfiguration
{
    /// <summary>
    /// No explicit values: ALL is 0 and the default, and reordering changes every number.
    /// </summary>
    public enum LocationTypeFilter
    {
        ALL,
        INSTALL_SHIPPING,
        BILLING,
        SOLD,
        BILLING_SOLD
    }
}
