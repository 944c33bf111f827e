using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Core;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXTabControl : DXTabControl
    {

        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new ELTERIXTabItem();
        }
        /// <summary>
        /// A plain DXTabItem counts as its own container, so it is used as it is and not wrapped in
        /// an ELTERIXTabItem.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return (item is ELTERIXTabItem || item is DXTabItem);
        }

        
    }
    public class ELTERIXTabItem : DXTabItem
    {

    }
}
