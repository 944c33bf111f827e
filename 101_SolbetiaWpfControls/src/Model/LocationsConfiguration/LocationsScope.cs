namespace Solbetia.WpfControls.Model.LocationsConfiguration
{
    /// <summary>
    /// What a location list belongs to: Default is the user's default site list (kept in its own
    /// file); Drawing shows only Install and Shipping locations. The name of any other scope is
    /// shown as the dialog's title.
    /// </summary>
    public enum LocationsScope
    {
        Default,
        Project,
        Site,
        Drawing
    }
}
