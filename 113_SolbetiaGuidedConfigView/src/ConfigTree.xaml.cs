/*
 * Code-behind for a tree view that forwards the Delete key on a tree item to the item's panel. A
 * PhysicalTreeItem header is passed to the panel's OnDeleteKeyEvent delegate.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Solbetia.Guided.Config.ViewModel.Parts;

namespace Solbetia.Guided.Config.View
{
	/// <summary>
	/// Interaction logic for ConfigTree.xaml
	/// </summary>
	public partial class ConfigTree: UserControl
	{
		public ConfigTree()
		{
			this.InitializeComponent();

		}


        /// <summary>
        /// Walks up the visual tree starting from obj itself, yielding obj and each parent that is
        /// a T, nearest first, until GetParent returns null.
        /// </summary>
        private IEnumerable<T> GetVisualAncestorsOfType<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null)
            {
                if (obj is T)
                    yield return (T)obj;

                obj = VisualTreeHelper.GetParent(obj);
            }
        }

        protected void OnTreeKeyDown(object sender, KeyEventArgs e)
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
                // Delete is marked handled even when no delegate ran, so it goes no further.
                e.Handled = true;
            }
        }

    }

}
