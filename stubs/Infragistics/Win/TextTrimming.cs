// Stand-in for Infragistics.Win.TextTrimming (Infragistics Windows Forms): how text too long for its element is cut.
namespace Infragistics.Win
{
    public enum TextTrimming
    {
        Default,
        None,
        Character,
        Word,
        EllipsisCharacter,
        EllipsisWord,
        EllipsisPath
    }
}
