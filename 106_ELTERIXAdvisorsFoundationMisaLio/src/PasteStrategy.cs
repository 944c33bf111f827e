/*
 * Delegate signature for handlers of paste routed events carrying PasteRoutedEventArgs.
 */
namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public delegate void PasteRoutedEventHandler(object sender, PasteRoutedEventArgs args);
}
