// Stand-in for Aspose.Cells.PageOrientationType.
namespace Aspose.Cells
{
    public enum PageOrientationType { Landscape, Portrait }
}
