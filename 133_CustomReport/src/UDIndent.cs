/*
 * Steps the numeric text of frmMain.txtIndent by one between 0 and 101.
 */
using Microsoft.VisualBasic.CompilerServices;

namespace CustomReport
{
    public class UDIndent : FrameBasedUpDown
    {
        public UDIndent()
            : base()
        {
        }

        public override void UpButton()
        {
            // Text must convert to a short, otherwise Conversions.ToShort throws; at 100 this sets
            // 101, the highest value reached.
            if (Conversions.ToShort(this.frmMain.txtIndent.Text) < 101) this.frmMain.txtIndent.Text = Conversions.ToString(checked(Conversions.ToShort(this.frmMain.txtIndent.Text) + 1));
        }

        public override void DownButton()
        {
            if (Conversions.ToShort(this.frmMain.txtIndent.Text) > 0) this.frmMain.txtIndent.Text = Conversions.ToString(checked(Conversions.ToShort(this.frmMain.txtIndent.Text) - 1));
        }
    }
}
