namespace NnetGUtils
{
    /// <summary>
    /// The shape of a grid selection a paste goes into: one cell or several, one whole row or several
    /// (numbered as AlveRelControl's *_SELECTION constants).
    /// </summary>
    public enum SelectionType
    {
        Cells = 1,
        Rows = 2,
        Cell = 4,
        Row = 5
    }
}
