// Stand-in for Aspose.Cells.LookInType.
namespace Aspose.Cells
{
    public enum LookInType { Values, Formulas, Comments, OnlyFormulas, OriginalValues }
}
