/*
 * Plain data holder pairing a catalog number, product ID and rebate with an icon in three forms,
 * without change notification.
 */
using System.Drawing;
using System.Windows.Media.Imaging;

namespace Solbetia.WpfControls.Model
{
    public class RelativeDevice
    {
        public string CatalogNum { get; set; }

        public long ProductID { get; set; }

        public double Rebate { get; set; }

        public Image Icon { get; set; }

        public BitmapImage Image { get; set; }

        public string IconPath { get; set; }
    }
}
