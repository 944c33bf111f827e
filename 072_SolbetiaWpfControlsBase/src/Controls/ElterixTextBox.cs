/*
 * TextBox subclass that adds no behaviour; it only provides its own type.
 */
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.Controls
{
    public class ElterixTextBox : TextBox
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixTextBox()
        {
        }
    }
}
