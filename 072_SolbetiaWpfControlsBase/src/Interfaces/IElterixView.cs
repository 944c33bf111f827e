namespace Solbetia.WpfControls.Base.Interfaces
{
    /// <summary>
    /// Contract for views that expose a switch for group options.
    /// </summary>
    public interface IElterixView
    {
        /// <summary>
        /// Gets or sets the <see cref="ElterixShowGroupOptions"/>.
        /// </summary>
        /// <value>
        /// The <see cref="ElterixShowGroupOptions"/>.
        /// </value>
        bool ElterixShowGroupOptions { get; set; }
    }
}
