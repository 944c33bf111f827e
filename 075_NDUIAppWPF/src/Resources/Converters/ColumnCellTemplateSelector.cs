/*
 * Chooses a grid cell's template: a cell whose row has no data object, as in a new-item row, gets
 * NewItemRowTemplate, and all other cells get CellTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace NDUIApp.WPF.Resources.Converters
{
    public class ColumnCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NewItemRowTemplate { get; set; }

        public DataTemplate CellTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // An item that is not EditGridCellData also lands here, because the cast yields null.
            if ((item as EditGridCellData)?.RowData?.Row == null)
            {
                return NewItemRowTemplate;
            }

            return CellTemplate;
        }
    }
}
