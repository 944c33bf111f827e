/*
 * Callback returning bool; callers invoking it may omit bIsAlternate (true) and message (null).
 */
namespace Solbetia.WpfControls.ViewModels.ReplaceMatrixDevice
{
    public delegate bool DelegateReplaceDevice(int devGraphicsId, int replaceDevProductId, bool bIsAlternate = true, string message = null);
}
