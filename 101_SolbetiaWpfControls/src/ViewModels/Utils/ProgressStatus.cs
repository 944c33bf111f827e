/*
 * Two progress states; Running is zero, so it is the default value.
 */
namespace Solbetia.WpfControls.ViewModels.Utils
{
    public enum ProgressStatus
    {
        Running,
        Abort,
    };
}
