namespace Solbetia.WpfControls.Model.LocationsConfiguration
{
    /// <summary>
    /// Numbered by order: ALL is 0 and the default (All is another name for it), and reordering changes every number.
    /// </summary>
    public enum LocationTypeFilter
    {
        ALL,
        INSTALL_SHIPPING,
        BILLING,
        SOLD,
        BILLING_SOLD,
        NoneTBD,
        Secure,
        General,
        GenInternet,
        All = ALL
    }
}
