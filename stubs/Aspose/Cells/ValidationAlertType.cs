// Stand-in for Aspose.Cells.ValidationAlertType.
namespace Aspose.Cells
{
    public enum ValidationAlertType { Information, Stop, Warning }
}
