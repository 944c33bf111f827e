/*
 * Wraps a GDI+ image for placement in a document. The constructor encodes it as JPEG to read its
 * DPI through a WPF BitmapImage, saves a copy under a GUID-named file in the document temp folder,
 * and sets the display extent in EMUs. The extent is a fixed default unless a non-empty size is
 * given, in which case CalcImageEmu converts the pixel size using the DPI and caps the width.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using Solbetia.Documents.Interfaces;
using Solbetia.Documents.Utils;

namespace Solbetia.Documents
{
    [Serializable]
    public class ElterixDocImage : IElterixDocImage
    {

        #region *************************************** Constant ******************************************
        public const long WidthEmusConst = 990000L;
        protected const long HeightEmusConst = 792000L;
        protected const string ImageExtension = ".jpg";
        #endregion ************************************ Constant ************************************************



        #region **************************************** Constructor ***********************************************
        /// <summary>
        /// A null image returns at once, before any property is set, so ImagePath stays null, Size
        /// stays empty and both EMU values stay zero rather than taking the defaults.
        /// </summary>
        public ElterixDocImage(Image pImage, Size size = new Size())
        {
            if (pImage == null) return;

            BitmapImage bitmapImage = null;
            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    pImage.Save(memoryStream, ImageFormat.Jpeg);

                    bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();

                    // The decoder reads from its own copy of the encoded bytes, not from the
                    // stream that the using block disposes.
                    bitmapImage.StreamSource = new MemoryStream(memoryStream.ToArray());
                    bitmapImage.EndInit();
                }

                ImagePath = DocumentService.GetDocumentTempFolder + Guid.NewGuid() + ImageExtension;
                pImage.Save(ImagePath);
            }
            catch
            {
                // On failure the defaults below still apply.
                DocumentService.Error(string.Format(Resource.IDS_FAILED_TO_CREATE_IMAGE));
            }

            Size = size;
            WidthEmus = WidthEmusConst;
            HeightEmus = HeightEmusConst;
            // An empty size keeps the fixed default EMUs; any other size is converted using the
            // image DPI when the image was read.
            if (!size.Equals(new Size()) && bitmapImage != null)
                CalcImageEmu(bitmapImage);
        }



        #endregion ************************************ Constructor ************************************************


        /// <summary>
        /// Converts pixels to EMUs at 914400 per inch, treating a zero DPI as 96. Example: 1200 x
        /// 600 at 96 DPI gives 11430000 x 5715000. The width exceeds 5943600 (6.5 inches), so the
        /// width is set to that cap and the height is scaled by the ratio 0.5 to 2971800.
        /// </summary>
        protected void CalcImageEmu(BitmapImage image)
        {
            double dX = image.DpiX != 0 ? image.DpiX : 96;
            double dY = image.DpiY != 0 ? image.DpiY : 96;

            WidthEmus = (long)(Size.Width / dX * 914400);
            HeightEmus = (long)(Size.Height / dY * 914400);

            if (WidthEmus > 5943600)
            {
                decimal ratioHW = (decimal)HeightEmus * 1.0m / WidthEmus;
                WidthEmus = 5943600;
                HeightEmus = (long)(WidthEmus * ratioHW);
            }
        }

        #region ********************************************* Properties ********************************************

        public Size Size { get; protected set; }

        public long WidthEmus { get; protected set; }

        public long HeightEmus { get; protected set; }

        public string ImagePath { get; protected set; }
        public Guid Id { get; set; } = Guid.Empty;
        #endregion ************************************ Properties ***************************************************
    }
}
