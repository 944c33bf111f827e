/*
 * TextBlock subclass adding no behaviour; ElterixIconButton uses it for its captions.
 */
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.Controls
{
    public class ElterixTextBlock : TextBlock
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixTextBlock()
        {
        }
    }
}
