/*
 * WPF TabItem subclass that adds no members to the inherited tab item.
 */
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.Core
{
    public class ElterixTabItem : TabItem
    {
    }
}
