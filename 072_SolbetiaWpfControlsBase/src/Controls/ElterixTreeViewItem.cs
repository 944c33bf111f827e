/*
 * TreeViewItem subclass that adds no behaviour; it only provides its own type name.
 */
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.Controls
{
    public class ElterixTreeViewItem : TreeViewItem
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixTreeViewItem()
        {
        }
    }
}
