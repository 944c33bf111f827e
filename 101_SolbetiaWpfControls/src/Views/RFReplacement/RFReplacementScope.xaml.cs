/*
 * Window that shows replacement summary rows from a bound container view model. SetVm wires the
 * view model both ways. The row-cell context menu and a double-click both read the selected item's
 * Tag and pass it, with the view model's Currency, to the view model's HandleSelectedItem
 * delegate. The context menu can also offer bulk select or unselect over covered items. Every
 * handler reads DataContext again when it runs, so it uses whatever view model is bound at that
 * moment.
 */
using Solbetia.WpfControls.Base;
using Solbetia.WpfControls.Base.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Solbetia.WpfControls.ViewModels.RFReplacement;
using DevExpress.Xpf.Grid;

namespace Solbetia.WpfControls.Views.RFReplacement
{
    /// <summary>
    /// Interaction logic for RFReplacementScope.xaml
    /// </summary>
    public partial class RFReplacementScope : ElterixWindow
    {
        public RFReplacementScope()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call this instead of setting DataContext directly. It also gives the view model a
        /// back-reference to this window through View.
        /// </summary>
        public void SetVm(RFSummuryItemContainerVM vm)
        {
            DataContext = vm;
            vm.View = this;

        }

        public System.Windows.Input.ICommand InvokeInfoCommand { get; set; }


        /// <summary>
        /// Closes the window only. Nothing is saved or sent to the view model here.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }




        /// <summary>
        /// Adding grid cell menu
        /// </summary>
        private void ElterixTreeListView_ShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
        {
            // Only row-cell menus are changed. Header, footer and other menu types keep their
            // default items.
            if (e.MenuType == GridMenuType.RowCell)
            {
                var info = (GridCellMenuInfo)e.MenuInfo;
                var column = info.Column;

                // The Tag is read once, when the menu opens, and the View Details command captures
                // it. The command therefore acts on the row selected at that moment, even if the
                // selection changes before it is clicked.
                var tag = (DataContext as RFSummuryItemContainerVM)?.SelectedItem?.Tag;

                if (tag != null)
                {
                    // View Details is offered only when the selected item has a Tag and
                    // HasReplacement is true. The command can run only while HandleSelectedItem is
                    // set.
                    if ((DataContext as RFSummuryItemContainerVM).SelectedItem.HasReplacement)
                    {
                        DevExpress.Xpf.Bars.BarButtonItem viewDetailsMenuItem = new DevExpress.Xpf.Bars.BarButtonItem()
                        {
                            Content = "View Details... ",
                            Glyph = new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/showAll.png")),
                            Command = new RelayCommand(tmp =>
                            {
                                ((DataContext as RFSummuryItemContainerVM))?.HandleSelectedItem?.Invoke(this, tag, (DataContext as RFSummuryItemContainerVM).Currency);
                            }, tmp => tag != null && ((DataContext as RFSummuryItemContainerVM))?.HandleSelectedItem != null)
                        };

                        e.Customizations.Add(viewDetailsMenuItem);
                    }
                }

                // The two flags look only at items where IsCovered is true. Uncovered items never
                // make either entry appear. Example: three covered items with two selected set
                // both flags, so the menu shows Unselect All and Select All together. If all three
                // are selected, only Unselect All appears.
                bool uncheckSelectableAllItems = (DataContext as RFSummuryItemContainerVM)?.Content != null && (DataContext as RFSummuryItemContainerVM).Content.Any(cur => cur.IsSelected && cur.IsCovered);
                bool checkSelectableAllItems = (DataContext as RFSummuryItemContainerVM)?.Content != null && (DataContext as RFSummuryItemContainerVM).Content.Any(cur => !cur.IsSelected && cur.IsCovered);

                // ApplyAll(false) is passed to the view model, and the view model decides which
                // items it changes.
                if (uncheckSelectableAllItems)
                {
                    DevExpress.Xpf.Bars.BarButtonItem checkUncheckAllSelectableSubMenu = new DevExpress.Xpf.Bars.BarButtonItem()
                    {                        
                        Content = "Unselect All",
                        Command = new RelayCommand(tmp =>
                        {
                            (DataContext as RFSummuryItemContainerVM)?.ApplyAll(false);
                        }, tmp => true)
                    };

                    e.Customizations.Add(checkUncheckAllSelectableSubMenu);
                }


                // ApplyAll(true) mirrors the entry above. Its CanExecute always returns true, so
                // once shown it is always enabled.
                if (checkSelectableAllItems)
                {
                    DevExpress.Xpf.Bars.BarButtonItem checkUncheckAllSelectableSubMenu = new DevExpress.Xpf.Bars.BarButtonItem()
                    {
                        Content = "Select All",
                        Command = new RelayCommand(tmp =>
                        {
                            (DataContext as RFSummuryItemContainerVM)?.ApplyAll(true);
                        }, tmp => true)
                    };

                    e.Customizations.Add(checkUncheckAllSelectableSubMenu);
                }

            }
        }




        /// <summary>
        /// Double-clicking the content works like View Details but skips the HasReplacement check.
        /// Any selected item with a Tag is passed on.
        /// </summary>
        private void _content_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var tag = (DataContext as RFSummuryItemContainerVM)?.SelectedItem?.Tag;

            InvokeInfo(tag);
        }

        /// <summary>
        /// A null Tag, or no selection, makes this do nothing. A missing view model or handler also
        /// does nothing, because the invocation is null-conditional.
        /// </summary>
        private void InvokeInfo(object tag)
        {
            if (tag != null)
            {
                (DataContext as RFSummuryItemContainerVM)?.HandleSelectedItem?.Invoke(this, tag, (DataContext as RFSummuryItemContainerVM).Currency);
            }
        }
    }
}
