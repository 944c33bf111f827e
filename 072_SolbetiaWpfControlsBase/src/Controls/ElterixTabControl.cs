/*
 * TabControl subclass that adds no behaviour; it only provides its own type.
 */
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.Controls
{
    public class ElterixTabControl : TabControl
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixTabControl()
        {
        }
    }
}
