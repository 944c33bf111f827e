// Stands in for DevExpress.XtraPrinting.Export.ITableCell, a table cell of an exported document; 063's rich-text smart
// tag only imports this namespace, so nothing of it is called.
namespace DevExpress.XtraPrinting.Export
{
    public interface ITableCell
    {
    }
}
