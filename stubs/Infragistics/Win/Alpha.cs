// Stand-in for Infragistics.Win.Alpha (Infragistics Windows Forms): how an element is blended with what is under it.
namespace Infragistics.Win
{
    public enum Alpha
    {
        Default,
        UseAlphaLevel,
        Opaque,
        Transparent
    }
}
