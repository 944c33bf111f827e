/*
 * TreeView subclass that adds no behaviour; it only provides its own type.
 */
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.Controls
{
    public class ElterixTreeView : TreeView
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixTreeView()
        {
        }
    }
}
