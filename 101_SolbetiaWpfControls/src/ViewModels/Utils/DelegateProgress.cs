/*
 * Event handler signature passing a sender and a ProgressStatus; it returns nothing.
 */
namespace Solbetia.WpfControls.ViewModels.Utils
{
    public delegate void ProgressEventStatus(object sender, ProgressStatus status);
}
