/*
 * Shows an AttributeListVM in a DevExpress grid and lets the user edit one attribute's value in
 * AttributeValueEditor by clicking a button or double-clicking the value text box. The row's
 * AttributeVM is found from the sender's DataContext. The edited text is written back only when
 * the dialog is confirmed, and focus and selection then return to the text box. EndEdit walks the
 * visual tree and pushes every pending text-box binding into its source, so callers can commit
 * typed values before reading the view model.
 */
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.Attributes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Solbetia.WpfControls.Views.Attributes
{
  /// <summary>
  /// Interaction logic for AttributesGrid.xaml
  /// </summary>
  public partial class AttributesGrid : ElterixUserControl
    {
        public AttributesGrid()
        {
            InitializeComponent();
        }

        public AttributeListVM VM
        {
            get
            {
                // Null when the DataContext is not an AttributeListVM.
                return DataContext as AttributeListVM;
            }
        }

        public void ShowError(string err)
        {
            MessageBox.Show(err, "Set Attribute Value",MessageBoxButton.OK,MessageBoxImage.Hand);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            InvokeEditDialog(sender);
        }

        private static void InvokeEditDialog(object sender)
        {
            var tb = sender as TextBox;

            // Pushing the typed text into AttrValue before the dialog opens makes the dialog show
            // unsaved typing, and this is skipped for read-only boxes.
            if(tb!=null && !tb.IsReadOnly)
            {
                // force binding to now
                tb?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }

            // The sender's DataContext is either the AttributeVM itself or a grid cell data object
            // whose RowData.Row is the AttributeVM.
            var vm =( ( ((sender as FrameworkElement)?.DataContext)) as AttributeVM);
            if (vm == null)
            {
                vm = ((((sender as FrameworkElement)?.DataContext as EditGridCellData)?.RowData?.Row)) as AttributeVM;
            }

            if (vm!=null)
            {
                var dlg = new AttributeValueEditor();
                dlg.SetText(vm.AttrValue);
                // The dialog is read-only if either the attribute or its container is read-only.
                dlg.SetIsReadOnly(vm.IsRO||(vm.Container != null && vm.Container.IsRO));
                if (vm.Container?.ParentNativeWindow != null)
                {
                    // Giving the WPF dialog a native owner handle ties it to a host window that is
                    // not WPF.
                    WindowInteropHelper h = new WindowInteropHelper((Window)dlg);
                    h.Owner = vm.Container.ParentNativeWindow;
                }

                // The selection is captured before the modal dialog takes focus so that it can be
                // restored afterwards.
                var SelStart= tb?.SelectionStart ?? 0;
                var SelLen = tb?.SelectionLength ?? 0;
                var res = dlg.ShowDialog();
                var hasChanged = false;

                if (dlg.IsOK)
                {
                    // The comparison is made before assignment, and a cancelled dialog leaves
                    // AttrValue untouched.
                    hasChanged=dlg.GetText() != vm.AttrValue;
                    vm.AttrValue = dlg.GetText();
                }

                if(tb!=null)
                {
                    tb.Focus();
                    if (hasChanged)
                    {
                        // After a change the caret goes to the end of the new text, and otherwise
                        // the earlier selection is put back.
                        tb.SelectionStart = tb.Text.Length;
                    }
                    else
                    {
                        tb.SelectionLength=SelLen;
                        tb.SelectionStart=SelStart;
                    }
                }

            }

        }
        /// <summary>
        /// Recursion is depth-first, so every TextBox anywhere below parent, including inside grid
        /// cells, has its Text binding updated.
        /// </summary>
        private void EndEdit(DependencyObject parent)
        {            
            var source = parent as TextBox;
            if (source != null)
            {
                source.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                EndEdit(child);
            }
        }

        public void EndEdit()
        {
            EndEdit(this);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
                base.OnLostKeyboardFocus(e);
        }
        private void AttrGrid_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // The grid's context menu event is handed to the shared helper, which edits the menu
            // items.
            WpfControls.Utils.Utils.KeepSortOnlyMenus(e);
        }

        private void IOTextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            InvokeEditDialog(sender);
        }
    }
}
