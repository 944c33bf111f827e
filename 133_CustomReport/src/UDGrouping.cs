/*
 * Moves the selected entry of frmMain.lstSelectedGrouping one place up or down. Each button finds
 * the first selected index (0 when nothing is selected) and calls mdlGeneral.ChangeNodesOrder with
 * node type 1 to reorder the matching nodes. It then swaps the two list items and moves the
 * selection with them.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CustomReport
{
    public class UDGrouping : FrameBasedUpDown
    {
        public UDGrouping()
            : base()
        {
        }

        public override void UpButton()
        {
            string strTmp;
            short i;
            short sngNodeKeyId = 0;
            short endNodeKeyId;
            short nodeType = 1;

            for (i = 0; i <= this.frmMain.lstSelectedGrouping.Items.Count - 1; i++)
            {
                if (this.frmMain.lstSelectedGrouping.GetSelected(i))
                {
                    sngNodeKeyId = i;
                    break;
                }
            }

            // ChangeNodesOrder runs before the top-of-list check, so for index 0 it is still
            // called, with indices 0 and -1, before the early return.
            endNodeKeyId = checked((short)(sngNodeKeyId - 1));

            mdlGeneral.ChangeNodesOrder(ref sngNodeKeyId, ref endNodeKeyId, ref nodeType);

            if (sngNodeKeyId == 0) return;

            // Example: selected index 2 swaps items 1 and 2 and leaves item 1 selected.
            strTmp = Conversions.ToString(this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId - 1]);
            this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId - 1] = this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId];
            this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId] = strTmp;
            this.frmMain.lstSelectedGrouping.SetSelected(sngNodeKeyId, false);
            this.frmMain.lstSelectedGrouping.SetSelected(sngNodeKeyId - 1, true);
        }

        public override void DownButton()
        {
            string strTmp;
            short i;
            short sngNodeKeyId = 0;
            short endNodeKeyId;
            short nodeType = 1;

            for (i = 0; i <= this.frmMain.lstSelectedGrouping.Items.Count - 1; i++)
            {
                if (this.frmMain.lstSelectedGrouping.GetSelected(i))
                {
                    sngNodeKeyId = i;
                    break;
                }
            }

            // The last item cannot move down.
            if ((this.frmMain.lstSelectedGrouping.Items.Count - 1) == sngNodeKeyId) return;

            // The message only informs; the first-level item still moves down to index 1
            // afterwards.
            if (sngNodeKeyId == 0) Interaction.MsgBox("In order to enable sheetbreak for the selected item you must set the item to first grouping level", MsgBoxStyle.Information, "Custom Report Wizard");

            endNodeKeyId = checked((short)(sngNodeKeyId + 1));

            // Arguments are reversed relative to UpButton, so moving index 0 down passes (1, 0),
            // the same call UpButton makes to move index 1 up.
            mdlGeneral.ChangeNodesOrder(ref endNodeKeyId, ref sngNodeKeyId, ref nodeType);

            strTmp = Conversions.ToString(this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId + 1]);
            this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId + 1] = this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId];
            this.frmMain.lstSelectedGrouping.Items[sngNodeKeyId] = strTmp;
            this.frmMain.lstSelectedGrouping.SetSelected(sngNodeKeyId, false);
            this.frmMain.lstSelectedGrouping.SetSelected(sngNodeKeyId + 1, true);
        }
    }
}
