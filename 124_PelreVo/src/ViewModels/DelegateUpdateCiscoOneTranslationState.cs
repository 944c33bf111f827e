/*
 * Declares a void callback that takes a native handle and a boolean state flag.
 */
namespace PelreVo.ViewModels
{
    public delegate void DelegateUpdateCiscoOneTranslationState(System.IntPtr parentWnd, bool bState);
}
