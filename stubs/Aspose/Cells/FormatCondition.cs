// Stand-in for Aspose.Cells.FormatCondition: one condition and the style it gives.
namespace Aspose.Cells
{
    public class FormatCondition
    {
        public FormatConditionType Type { get; set; }
        public OperatorType Operator { get; set; }
        public string Formula1 { get; set; }
        public string Formula2 { get; set; }
        public Style Style { get; set; } = new Style(null);
    }
}
