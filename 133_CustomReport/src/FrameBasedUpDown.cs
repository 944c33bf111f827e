/*
 * Spin-control base; subclasses act on the form stored in frmMain, which starts null.
 */
using System.Windows.Forms;

namespace CustomReport
{
    public class FrameBasedUpDown : DomainUpDown
    {
        public frmMain frmMain;

        public FrameBasedUpDown()
        {
            this.frmMain = null;
        }
    }
}
