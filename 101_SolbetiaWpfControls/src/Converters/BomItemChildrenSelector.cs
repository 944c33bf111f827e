using System.Collections.Generic;
using System.Collections;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Model.BomAnalyzer;

namespace Solbetia.WpfControls.Converters
{
    /// <summary>
    /// Bom item children selector.
    /// </summary>
    public class BomItemChildrenSelector : IChildNodesSelector
    {
        /// <summary>
        /// Selects the children.
        /// </summary>
        /// <returns>The children.</returns>
        /// <param name="item">Item.</param>
        public IEnumerable SelectChildren(object item)
        {
            // Anything other than an analyzer tree item, including null, yields null rather than
            // an empty collection, so callers must handle null.
            var treeItem = item as AnalyzerTreeItem;
            if (treeItem != null)
            {
                return treeItem.ChildrenCollection;
            }

            return null;
        }
    }
}
