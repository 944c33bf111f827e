/*
 * Code-behind for a tree view resource dictionary: pressing the right mouse button marks the
 * ConsolidatedTreeItemViewModel under the pointer as selected, and the constructor loads the
 * markup that wires this handler.
 */
using PelreVo.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PelreVo.Views
{
    public partial class TreeViewCtrlResourceDictionary : ResourceDictionary
    {
         public TreeViewCtrlResourceDictionary()
        {
            InitializeComponent();
        }

        private void TreeViewItem_PreviewMouseRightButtonDown(object sender, MouseEventArgs e)
        {
           // OriginalSource is the element actually hit; a DataContext of any other type gives
           // null, and nothing is selected.
           ConsolidatedTreeItemViewModel viewItemData= (e.OriginalSource as FrameworkElement).DataContext as ConsolidatedTreeItemViewModel;
            if(viewItemData != null)
            {
                viewItemData.IsSelected = true;
            }


        }
    }
}
