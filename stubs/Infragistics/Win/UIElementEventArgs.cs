// Stand-in for Infragistics.Win.UIElementEventArgs (Infragistics Windows Forms): the element a mouse event is about.
namespace Infragistics.Win
{
    public class UIElementEventArgs : System.EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }

        public UIElement Element { get; }
    }
}
