/*
 * Delegate type for cancelable property-changing notifications.
 */
namespace Solbetia.Foundation.WPF.Core.Composite 
{
    public delegate void PropertyChangingCancelEventHandler(object sender, PropertyChangingCancelEventArgs e);
}
