// Stand-in for Aspose.Cells.LookAtType.
namespace Aspose.Cells
{
    public enum LookAtType { Contains, StartWith, EndWith, EntireContent }
}
