namespace NDUIApp.WPF.ViewModels
{
    /// <summary>
    /// A page of the main window (startup, plan editor, progress): its parameters set the window's
    /// title, navigation buttons and export actions while it is shown.
    /// </summary>
    public interface IDiscoveryPage
    {
        DiscoveryPageParams PageParams { get; }
    }
}
