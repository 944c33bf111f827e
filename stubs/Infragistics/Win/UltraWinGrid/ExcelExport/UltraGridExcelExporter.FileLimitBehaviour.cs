// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter (Infragistics Windows Forms): what
// an export does beyond a worksheet's limits. The stand-in writes an XML spreadsheet, which has no such limit, so the
// choice is kept. The exporter is not a partial class here, so this is an extension member.
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public static class UltraGridExcelExporterMembers
    {
        private static readonly ConditionalWeakTable<UltraGridExcelExporter, StrongBox<FileLimitBehaviour>> limits =
            new ConditionalWeakTable<UltraGridExcelExporter, StrongBox<FileLimitBehaviour>>();

        extension(UltraGridExcelExporter exporter)
        {
            public FileLimitBehaviour FileLimitBehaviour
            {
                get { return limits.GetValue(exporter, e => new StrongBox<FileLimitBehaviour>()).Value; }
                set { limits.GetValue(exporter, e => new StrongBox<FileLimitBehaviour>()).Value = value; }
            }
        }
    }
}
