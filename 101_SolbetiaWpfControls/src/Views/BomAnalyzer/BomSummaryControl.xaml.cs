/*
 * Shows a BomSummaryVm's SummaryData table in a DevExpress grid whose columns are rebuilt from the
 * table each time the control loads. Table columns are paired by name. Each non-"Value" column
 * gets a 250-wide read-only grid column whose cell stacks the column's own text in large type over
 * its matching "Value" column in small type. Columns ending in "Value" get no grid column of their
 * own.
 */
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
  /// <summary>
  /// Interaction logic for BomSummaryControl.xaml
  /// </summary>
  public partial class BomSummaryControl : UserControl
    {
        public BomSummaryControl()
        {
            InitializeComponent();
        }

        public void SetDataContext(BomSummaryVm vm)
        {
            DataContext = vm;
        }

        protected void CreateGridColumns(DataTable dt)
        {
            // Clearing first keeps repeated loads from adding duplicate columns.
            SummaryGrid.Columns.Clear();

            foreach (DataColumn dataColumn in dt.Columns)
            {
                // With the columns "CostName" and "CostValue", only CostName produces a grid
                // column, and CostValue is shown inside its cell.
                if (dataColumn.ColumnName.EndsWith("Value"))
                    continue;

                FrameworkElementFactory txtName = new FrameworkElementFactory(typeof(TextBlock));
                Binding bindingName = new Binding();
                bindingName.Mode = BindingMode.OneWay;
                // FieldName is left empty, so each cell's content comes only through these paths,
                // which reach the row by table column name.
                bindingName.Path = new PropertyPath("RowData.Row." + dataColumn.ColumnName);
                txtName.SetBinding(TextBlock.TextProperty, bindingName);
                txtName.SetValue(TextBlock.MarginProperty, new Thickness(10, 10, 10, 10));
                txtName.SetValue(TextBlock.FontFamilyProperty, new FontFamily("Roboto-Regular"));
                txtName.SetValue(TextBlock.FontSizeProperty, 18.0);
                txtName.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Left);

                FrameworkElementFactory txtValue = new FrameworkElementFactory(typeof(TextBlock));
                Binding bindingValue = new Binding();
                bindingValue.Mode = BindingMode.OneWay;
                // Replace swaps every "Name" in the column name, so "CostName" becomes
                // "CostValue", while a column without "Name" binds to itself twice.
                bindingValue.Path = new PropertyPath("RowData.Row." + dataColumn.ColumnName.Replace("Name", "Value"));
                txtValue.SetBinding(TextBlock.TextProperty, bindingValue);
                // The tooltip repeats the value so that text cut off by the 250 width can still be
                // read.
                txtValue.SetBinding(TextBlock.ToolTipProperty, bindingValue);
                txtValue.SetValue(TextBlock.MarginProperty, new Thickness(10, 0, 10, 10));
                txtValue.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Top);
                txtValue.SetValue(TextBlock.FontSizeProperty, 13.0);
                txtValue.SetValue(TextBlock.FontFamilyProperty, new FontFamily("Roboto-Regular"));
                txtValue.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Left);

                FrameworkElementFactory factory = new FrameworkElementFactory(typeof(StackPanel));
                factory.AppendChild(txtName);
                factory.AppendChild(txtValue);
                // The margin indents the whole stacked pair by 25 from the left.
                factory.SetValue(TextBlock.MarginProperty, new Thickness(25, 0, 0, 0));

                DataTemplate dt1 = new DataTemplate();
                dt1.VisualTree = factory;

                var col = new DevExpress.Xpf.Grid.GridColumn();
                col.Name = dataColumn.ColumnName;
                col.FieldName = string.Empty;
                col.ReadOnly = true;
                col.Header = dataColumn.ColumnName;
                col.CellTemplate = (DataTemplate)dt1;
                col.Width = 250.0;

                SummaryGrid.Columns.Add(col);
            }
        }
    protected void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      if (DesignerProperties.GetIsInDesignMode(this)) return;

      var vm = DataContext as BomSummaryVm;
      if (vm == null) return;

      DataTable dt = vm.SummaryData;
      CreateGridColumns(dt);
      // Resetting to null first makes the grid rebind to the freshly built columns even when the
      // same table is set again.
      SummaryGrid.ItemsSource = null;
      SummaryGrid.ItemsSource = dt;
    }
  }
}
