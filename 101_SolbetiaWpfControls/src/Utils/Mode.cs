namespace Solbetia.WpfControls.Utils
{
    /// <summary>
    /// Defines the expanded or collapsed modes.
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// Collapsed is 0, so an unset Mode means collapsed.
        /// </summary>
        Collapsed,
        Expanded
    }
}
