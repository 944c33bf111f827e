using System.Collections;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.ViewModels.RFReplacement;

namespace Solbetia.WpfControls.Converters
{
    /// <summary>
    /// Gives the DevExpress tree its child nodes. Items that are not ConfigItemVM return null, so
    /// they have no children.
    /// </summary>
    public class ConfigItemVMChildSelector : IChildNodesSelector
    {
        /// <summary>
        /// Selects the child content of a ConfigItemVM object.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>An object that contains the child nodes of the current node.</returns>
        public IEnumerable SelectChildren(object item)
        {
            var projectsVM = item as ConfigItemVM;
            return projectsVM?.Content;
        }
    }
}
