// Stand-in for Aspose.Cells.ValidationType.
namespace Aspose.Cells
{
    public enum ValidationType { AnyValue, WholeNumber, Decimal, List, Date, Time, TextLength, Custom }
}
