// Stand-in for Aspose.Cells.Worksheet.
namespace Aspose.Cells
{
    public class Worksheet
    {
        internal Worksheet(string name) { Name = name; }

        public string Name { get; set; }

        public Cells Cells { get; } = new Cells();

        public PageSetup PageSetup { get; } = new PageSetup();
    }
}
