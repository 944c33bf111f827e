/*
 * Lets the user search for and import ordering data through two grids, one for estimates and one
 * for quotes. Both grids restore their column layouts from XML on construction. The import and
 * merge buttons save the layout of whichever grid matches the view model's DataType and then close
 * the host window, while cancel closes without saving. OrderingSearchVm must be assigned before
 * the import, merge or text-change handlers or ReleaseResources run, because each of them
 * dereferences it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using Solbetia.WpfControls.Base.Utils;
using Solbetia.WpfControls.Model.CCWOrderingSystem;
using Solbetia.WpfControls.ViewModels.CCWOrderingSystem;

namespace Solbetia.WpfControls.Views.CCWOrderingSystem
{
    /// <summary>
    /// Interaction logic for OrderingSearchCtrl.xaml
    /// </summary>
    public partial class OrderingSearchCtrl : UserControl
    {

        public OrderingSearchCtrl()
        {
            InitializeComponent();

            GridSerializerUtils.LoadGridSerializationFromXml(GridDevicesEstimate);
            GridSerializerUtils.LoadGridSerializationFromXml(GridDevicesQuote);
        }

        public OrderingSearchVm OrderingSearchVm { get; set;  }

        protected void ImportButton_OnClick(object sender, RoutedEventArgs e)
        {
            // CcwEstimate selects the estimate grid, and any other DataType selects the quote
            // grid.
            GridSerializerUtils.SaveGridSerializationToXml(OrderingSearchVm.DataType.Equals(ImportDataType.CcwEstimate)
                ? GridDevicesEstimate
                : GridDevicesQuote);

            CloseWindow();
        }

        protected void MergeDiscountButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Merging differs from importing only by this flag; the layout save and the close are
            // the same.
            OrderingSearchVm.ToMergeDiscount = true;

            GridSerializerUtils.SaveGridSerializationToXml(OrderingSearchVm.DataType.Equals(ImportDataType.CcwEstimate)
                ? GridDevicesEstimate
                : GridDevicesQuote);

            CloseWindow();
        }

        protected void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }


        protected void CloseWindow()
        {
            Window window = Window.GetWindow(this);
            window?.Close();
        }
        public void ReleaseResources()
        {
            OrderingSearchVm.Dispose();

            // Only the grid that matches DataType is disposed, which is the same choice the
            // buttons use when saving.
            if (OrderingSearchVm.DataType.Equals(ImportDataType.CcwEstimate))
                GridDevicesEstimate?.Dispose();
            else
                GridDevicesQuote?.Dispose();
        }

        protected void ImportById_OnEditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            var elterixTextEdit = sender as Base.Editors.ElterixTextEdit;
            // Empty or missing text becomes null rather than an empty string, so CcwDataId holds
            // either null or a non-empty value; a sender that is not an ElterixTextEdit also
            // yields null.
            OrderingSearchVm.CcwDataId =
                string.IsNullOrEmpty(elterixTextEdit?.Text) ? null : elterixTextEdit.Text;
        }
    }
}
