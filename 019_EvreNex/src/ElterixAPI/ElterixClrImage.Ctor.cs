using System.Drawing;

namespace ElterixAPI
{
    public partial class ElterixClrImage
    {
        /// <summary>
        /// Keeps the caller's Image reference as is; nothing is copied or checked here.
        /// </summary>
        public ElterixClrImage(Image image)
        {
            this.image = image;
        }
    }
}
