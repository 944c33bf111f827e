// Stand-in for Aspose.Cells.ProtectionType.
namespace Aspose.Cells
{
    public enum ProtectionType { All, Contents, Objects, Scenarios, Structure, Windows, None }
}
