// Stand-in for Aspose.Cells.PageSetup: orientation and print area, honoured by the PDF output.
namespace Aspose.Cells
{
    public class PageSetup
    {
        public PageOrientationType Orientation { get; set; } = PageOrientationType.Portrait;

        /// <summary>A range such as "A1:AA20"; empty prints every cell with data.</summary>
        public string PrintArea { get; set; }
    }
}
