using System.Drawing;
using System.Windows.Forms;

namespace SynoFen
{
    /// <summary>
    /// Small information icon shown beside a setting whose value may make nodes overlap; its
    /// tooltip says so.
    /// </summary>
    public class InfoPictureControl : PictureBox
    {
        private readonly ToolTip toolTip = new ToolTip();

        public InfoPictureControl()
        {
            SizeMode = PictureBoxSizeMode.StretchImage;
            Image = SystemIcons.Information.ToBitmap();
            toolTip.SetToolTip(this, Properties.Resources.INFO_NODES_OVERLAP_TOOLTIP);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
