// Stand-in for Infragistics.Win.VAlign (Infragistics Windows Forms): vertical alignment of an element's text.
namespace Infragistics.Win
{
    public enum VAlign
    {
        Default,
        Top,
        Middle,
        Bottom
    }
}
