/*
 * Builds designer objects in memory and checks what the designer code reports for them. The smart
 * tag test wraps XtraReports bands in diagram items, adds them to an XRDiagramControl and selects
 * them before the smart tag view model is created from the report model, because the view model
 * reads and writes through that selection. The explorer test builds XRTable rows and cells and
 * calls CanDragInReportExplorer as the table grows. The band node test sorts a mix of real and
 * placeholder BandModelNode objects by WeightInternal.
 */
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.Native;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags;
using DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests
{
    /// <summary>
    /// The report designer's own logic without a window: smart tags reading and writing the selected
    /// report objects through the diagram's selection, the report explorer's drag rules, and the
    /// ordering of band nodes in the group and sort editor.
    /// </summary>
    public class UserDesignerTests
    {
        [Fact]
        public void GroupHeaderSmartTagEditsAllSelectedBands()
        {
            var diagram = new XRDiagramControl();
            // The report model is taken from the diagram itself and given an XtraReport before any
            // bands are added; the smart tag below is built from this model.
            XtraReportDiagramItem report = XtraReportDiagramItem.GetReportModel(diagram);
            report.XRObjectBase = new XtraReport();
            var first = new GroupHeaderBand { Level = 1 };
            var second = new GroupHeaderBand { Level = 1 };
            var firstItem = new GroupHeaderBandDiagramItem { XRObjectBase = first };
            var secondItem = new GroupHeaderBandDiagramItem { XRObjectBase = second };
            diagram.Items.Add(firstItem);
            diagram.Items.Add(secondItem);
            diagram.SelectItem(firstItem);
            // AddToSelection keeps the first item selected, so the smart tag works on two bands at
            // once.
            diagram.SelectItem(secondItem, ModifySelectionMode.AddToSelection);

            var smartTag = new GroupHeaderBandSmartTagViewModel(report);
            // Both bands were created with Level 1, so the shared value reads 1.
            Assert.Equal(1, smartTag.Level);
            smartTag.Level = 2;
            // A single write to the smart tag reaches every selected band.
            Assert.Equal(new[] { 2, 2 }, new[] { first.Level, second.Level });

            // The selected bands differ: the shared value reads as nothing.
            first.Level = 3;
            // Level is nullable here: the bands now hold 3 and 2, which have no common value.
            Assert.Null(smartTag.Level);

            // A property the selection lacks reads as null, ignores writes, and its editor is hidden.
            smartTag.PrintAtBottom = true;
            Assert.Null(smartTag.PrintAtBottom);
            var visibility = new SmartTagModelToPropertyVisibilityConverter();
            // The converter takes the property name as its parameter and returns Visible or
            // Collapsed for that property of the smart tag.
            Assert.Equal(Visibility.Visible, visibility.Convert(smartTag, typeof(Visibility), "Level", null));
            Assert.Equal(Visibility.Collapsed, visibility.Convert(smartTag, typeof(Visibility), "PrintAtBottom", null));
        }

        [Fact]
        public void ReportExplorerKeepsBandsAndLastRowsAndCellsInPlace()
        {
            var table = new XRTable();
            var row = new XRTableRow();
            var onlyCell = new XRTableCell();
            row.Cells.Add(onlyCell);
            // A table with one row holding one cell.
            table.Rows.Add(row);

            // The table's only row and that row's only cell both report false.
            Assert.False(row.CanDragInReportExplorer());
            Assert.False(onlyCell.CanDragInReportExplorer());

            var secondRow = new XRTableRow();
            var firstCell = new XRTableCell();
            secondRow.Cells.Add(firstCell);
            secondRow.Cells.Add(new XRTableCell());
            table.Rows.Add(secondRow);

            // Once a second row with two cells exists, the first row and a cell that has a sibling
            // can be dragged.
            Assert.True(row.CanDragInReportExplorer());
            Assert.True(firstCell.CanDragInReportExplorer());
            Assert.True(table.CanDragInReportExplorer());
            Assert.False(new GroupFooterBand().CanDragInReportExplorer());
            Assert.False(new DetailReportBand().CanDragInReportExplorer());
            // Each of these objects stands alone, with no parent or siblings, and still reports
            // false.
            Assert.False(new XRCrossBandControl().CanDragInReportExplorer());
        }

        [Fact]
        public void BandNodesSortOuterGroupHeadersFirstAndOuterFootersLast()
        {
            var diagram = new XRDiagramControl();
            var header = new GroupHeaderBandDiagramItem { XRObjectBase = new GroupHeaderBand { Level = 0 } };
            // A node backed by a real diagram item and the diagram's selection model, so
            // IsPlaceHolder is false and its level comes from the wrapped band.
            var headerNode = new BandModelNode(header, diagram.SelectionModel, null);
            // Nodes built from a band kind and level alone, with no diagram item; they count as
            // placeholders, as the asserts below show.
            var outerHeader = new BandModelNode(BandKind.GroupHeader, 1, null);
            var footer = new BandModelNode(BandKind.GroupFooter, 0, null);
            var outerFooter = new BandModelNode(BandKind.GroupFooter, 1, null);

            // The input is shuffled; ordering by WeightInternal gives the level 1 header, the
            // level 0 header, the level 0 footer and then the level 1 footer, so outer groups
            // enclose inner ones.
            var ordered = new[] { outerFooter, footer, headerNode, outerHeader }.OrderBy(x => x.WeightInternal).ToArray();

            Assert.Equal(new[] { outerHeader, headerNode, footer, outerFooter }, ordered);
            Assert.False(headerNode.IsPlaceHolder);
            Assert.Equal(0, headerNode.GroupBandLevel);
            Assert.True(outerFooter.IsPlaceHolder);
            Assert.Equal(1, outerFooter.GroupBandLevel);
            // A placeholder still carries a Band whose BandKind is the kind given to its
            // constructor.
            Assert.Equal(BandKind.GroupFooter, outerFooter.Band.BandKind);
        }
    }
}
