// Stand-in for Infragistics.Win.HAlign (Infragistics Windows Forms): horizontal alignment of an element's text.
namespace Infragistics.Win
{
    public enum HAlign
    {
        Default,
        Left,
        Center,
        Right
    }
}
