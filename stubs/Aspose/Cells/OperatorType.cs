// Stand-in for Aspose.Cells.OperatorType.
namespace Aspose.Cells
{
    public enum OperatorType { Between, Equal, GreaterThan, GreaterOrEqual, LessThan, LessOrEqual, None, NotBetween, NotEqual }
}
