// Stand-in for Infragistics.Win.UIElementEventHandler (Infragistics Windows Forms): handles a mouse event about an element.
namespace Infragistics.Win
{
    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
