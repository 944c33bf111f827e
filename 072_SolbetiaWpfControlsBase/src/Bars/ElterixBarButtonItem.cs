using DevExpress.Xpf.Bars;
using System.Windows.Controls;
using System.Windows.Media;
using Solbetia.WpfControls.Base.Resources;

namespace Solbetia.WpfControls.Base.Bars
    {
    /// <summary>
    /// Base class for ELTERIX BarButtonItem.
    /// </summary>
    /// <seealso cref="T:DevExpress.Xpf.Bars.BarButtonItem" />
    public class ElterixBarButtonItem : BarButtonItem
    {
        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="ElterixBarButtonItem"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="content">The content.</param>
        public ElterixBarButtonItem(string name, ImageSource icon, string content = null)
        {
            // With a null or empty content, Name also becomes the displayed caption.
            Name = name;
            Content = string.IsNullOrEmpty(content) ? name : content;
            Glyph = icon;
        }

        /// <summary>
        /// Default constructor.
        /// Initializes a new instance of the <see cref="ElterixBarButtonItem"/> class.
        /// </summary>
        public ElterixBarButtonItem()
        {
        }
    }
}
