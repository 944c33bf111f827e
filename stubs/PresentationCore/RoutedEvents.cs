// Stand-in for WPF's RoutedEventArgs and RoutedEventHandler (PresentationCore) under Mono: the arguments of the
// button events that dialog view models raise for the wrappers hosting them (052, 188); nothing is routed.
namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}
