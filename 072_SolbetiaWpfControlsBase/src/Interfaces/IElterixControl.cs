namespace Solbetia.WpfControls.Base.Interfaces
{
    /// <summary>
    /// Contract for controls that let callers turn cut, copy, paste and hide on and off one by one.
    /// </summary>
    public interface IElterixControl
    {
        /// <summary>
        /// Gets or sets the <see cref="IsElterixCutEnabled"/>.
        /// </summary>
        /// <value>
        /// The <see cref="IsElterixCutEnabled"/>.
        /// </value>
        bool IsElterixCutEnabled { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IsElterixCopyEnabled"/>.
        /// </summary>
        /// <value>
        /// The <see cref="IsElterixCopyEnabled"/>.
        /// </value>
        bool IsElterixCopyEnabled { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IsElterixPasteEnabled"/>.
        /// </summary>
        /// <value>
        /// The <see cref="IsElterixPasteEnabled"/>.
        /// </value>
        bool IsElterixPasteEnabled { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IsElterixHideEnabled"/>.
        /// </summary>
        /// <value>
        /// The <see cref="IsElterixHideEnabled"/>.
        /// </value>
        bool IsElterixHideEnabled { get; set; }
    }
}
