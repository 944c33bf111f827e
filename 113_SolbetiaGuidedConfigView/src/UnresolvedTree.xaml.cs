/*
 * Code-behind for a tree view whose Delete handling matches ConfigTree. Pressing Delete on an item
 * whose header is a PhysicalTreeItem calls its panel's OnDeleteKeyEvent, if that is set.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Solbetia.Guided.Config.ViewModel.Parts;

namespace Solbetia.Guided.Config.View
{
	/// <summary>
	/// Interaction logic for UnresolvedTree.xaml
	/// </summary>
	public partial class UnresolvedTree: UserControl
	{
		public UnresolvedTree()
		{
			InitializeComponent();
			
		}

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                var item = sender as TreeViewItem;
                if (item != null && item.Header != null)
                {
                    PhysicalTreeItem physicalTreeItem = item.Header as PhysicalTreeItem;
                    if (physicalTreeItem != null && physicalTreeItem.Panel != null && physicalTreeItem.Panel.OnDeleteKeyEvent != null)
                        physicalTreeItem.Panel.OnDeleteKeyEvent(physicalTreeItem);
                }
                // The key is marked handled whether or not a delegate was found, which stops
                // further processing of Delete.
                e.Handled = true;
            }
        }
        
	}

}
