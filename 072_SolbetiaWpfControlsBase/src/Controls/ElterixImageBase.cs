/*
 * Image control that shows a given BitmapImage and, outside the designer, draws it unscaled,
 * centred and snapped to device pixels.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Solbetia.WpfControls.Base.Utils;

namespace Solbetia.WpfControls.Base.Controls
{
    public class ElterixImageBase : Image
    {
        /// <summary>
        /// Obtiene el valor.
        /// </summary>
        public BitmapImage BitmapImage { get; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixImageBase()
        {
        }

        public ElterixImageBase(BitmapImage bitmapImage)
        {
            
            BitmapImage = bitmapImage;
            // Source is assigned before the design-mode check so the designer still shows the
            // bitmap.
            Source = BitmapImage;

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Stretch.None keeps the bitmap's own pixel size instead of scaling it to the
            // available space.
            Stretch = Stretch.None;
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
            SnapsToDevicePixels = true;
        }
        
    }
}
