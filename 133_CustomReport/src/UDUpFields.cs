/*
 * Performs the same up/down move as the grouping control, but on frmMain.lstSelectedFields with
 * node type 0. It finds the first selected index, calls mdlGeneral.ChangeNodesOrder, swaps the
 * item with its neighbour and moves the selection to it.
 */
using Microsoft.VisualBasic.CompilerServices;

namespace CustomReport
{
    public class UDUpFields : FrameBasedUpDown
    {
        public UDUpFields()
            : base()
        {
        }

        public override void UpButton()
        {
            string strTmp;
            short i;
            short sngNodeKeyId = 0;
            short endNodeKeyId;
            short nodeType = 0;

            for (i = 0; i <= this.frmMain.lstSelectedFields.Items.Count - 1; i++)
            {
                if (this.frmMain.lstSelectedFields.GetSelected(i))
                {
                    sngNodeKeyId = i;
                    break;
                }
            }

            // Unlike the grouping control, this check comes before ChangeNodesOrder, so the top
            // item, or no selection, which also leaves 0, triggers no reorder call.
            if (sngNodeKeyId == 0) return;

            endNodeKeyId = checked((short)(sngNodeKeyId - 1));

            mdlGeneral.ChangeNodesOrder(ref sngNodeKeyId, ref endNodeKeyId, ref nodeType);

            // Example: selected index 3 swaps items 2 and 3 and reselects index 2.
            strTmp = Conversions.ToString(this.frmMain.lstSelectedFields.Items[sngNodeKeyId - 1]);
            this.frmMain.lstSelectedFields.Items[sngNodeKeyId - 1] = this.frmMain.lstSelectedFields.Items[sngNodeKeyId];
            this.frmMain.lstSelectedFields.Items[sngNodeKeyId] = strTmp;
            this.frmMain.lstSelectedFields.SetSelected(sngNodeKeyId, false);
            this.frmMain.lstSelectedFields.SetSelected(sngNodeKeyId - 1, true);
        }

        public override void DownButton()
        {
            string strTmp;
            short i;
            short sngNodeKeyId = 0;
            short endNodeKeyId;
            short nodeType = 0;

            for (i = 0; i <= this.frmMain.lstSelectedFields.Items.Count - 1; i++)
            {
                if (this.frmMain.lstSelectedFields.GetSelected(i))
                {
                    sngNodeKeyId = i;
                    break;
                }
            }

            // The bottom item stays put; no message is shown here, unlike the grouping control.
            if ((this.frmMain.lstSelectedFields.Items.Count - 1) == sngNodeKeyId) return;

            endNodeKeyId = checked((short)(sngNodeKeyId + 1));

            // Moving index i down passes (i + 1, i), the same arguments UpButton passes to move
            // index i + 1 up.
            mdlGeneral.ChangeNodesOrder(ref endNodeKeyId, ref sngNodeKeyId, ref nodeType);

            strTmp = Conversions.ToString(this.frmMain.lstSelectedFields.Items[sngNodeKeyId + 1]);
            this.frmMain.lstSelectedFields.Items[sngNodeKeyId + 1] = this.frmMain.lstSelectedFields.Items[sngNodeKeyId];
            this.frmMain.lstSelectedFields.Items[sngNodeKeyId] = strTmp;
            this.frmMain.lstSelectedFields.SetSelected(sngNodeKeyId, false);
            this.frmMain.lstSelectedFields.SetSelected(sngNodeKeyId + 1, true);
        }
    }
}
