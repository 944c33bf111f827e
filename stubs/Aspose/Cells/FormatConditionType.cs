// Stand-in for Aspose.Cells.FormatConditionType.
namespace Aspose.Cells
{
    public enum FormatConditionType { CellValue, Expression, ColorScale, DataBar, IconSet, Top10, UniqueValues, DuplicateValues, ContainsText, NotContainsText, BeginsWith, EndsWith, ContainsBlanks, NotContainsBlanks, ContainsErrors, NotContainsErrors, TimePeriod, AboveAverage }
}
