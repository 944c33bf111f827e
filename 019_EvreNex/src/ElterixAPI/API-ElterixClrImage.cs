/*
 * Wraps a System.Drawing image so it can be handed out as an ElterixImage, reports its pixel size
 * and paints it onto a native device context; the helper class creates one from an image file.
 * Drawing and loading failures are written to the default logger, when one exists, instead of
 * being thrown to the caller.
 */
using System;
using System.Drawing;
using JalreTix;

namespace ElterixAPI
{
    public partial class ElterixClrImage : ElterixImage
    {
        private Image image;

        /// <summary>
        /// Returns 1 and fills size when an image is held, or 0 with size left untouched when none
        /// is.
        /// </summary>
        public int GetSize(ref Size size)
        {
            // Reads the field once into a local so the null check and the reads after it see the
            // same object.
            Image image = this.image;
            if (image == null)
            {
                return 0;
            }

            size.Width = image.Width;
            size.Height = image.Height;
            return 1;
        }

        public void Draw(IntPtr dc, Rectangle rect)
        {
            Image image = this.image;
            if (image != null)
            {
                try
                {
                    using (Graphics graphics = Graphics.FromHdc(dc))
                    {
                        if (graphics != null)
                        {
                            // Width and height are derived from the rectangle's edges; for example
                            // Left 10, Right 110, Top 20, Bottom 70 draws a 100 by 50 image at
                            // (10, 20), scaled to fit.
                            graphics.DrawImage(image, rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ElterixLogger.Instance != null && ElterixLogger.Instance.DefaultLogger != null)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex.ToString());
                    }
                }
            }
        }
    }

    public class ElterixClrImageHelperImpl
    {
        /// <summary>
        /// Returns null after logging when the file can't be opened or decoded, so callers must
        /// check the result.
        /// </summary>
        public ElterixImage LoadImage(string imagePath)
        {
            try
            {
                Image image = Image.FromFile(imagePath);
                if (image != null)
                {
                    return new ElterixClrImage(image);
                }
            }
            catch (Exception ex)
            {
                if (ElterixLogger.Instance != null && ElterixLogger.Instance.DefaultLogger != null)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(ex.ToString());
                }
            }

            return null;
        }
    }
}
