/*
 * Modal dialog wrapping EditVLANCtrl: the control's EnableApply toggles Ok, Ok commits through
 * UpdateInfo, and a failed commit sets cancelClose so FormClosing keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.LinkExpert
{
	public partial class EditVLANForm : Form
	{
        /// <summary>
        /// Set by each button before the close it triggers; true only after a failed Ok.
        /// </summary>
        private bool cancelClose;

        private VlanManager _vlanManager = null;
        public EditVLANForm(bool trunked, List<int> listExisted, VlanManager vlanManager, int id, IVlan val = null)
		{
            _vlanManager = vlanManager;

			InitializeComponent();

            editVlanCtrl.LoadCtrl(trunked, val, id, listExisted, vlanManager);
        }

        public List<IVlan> Vlans
        {
            get { return editVlanCtrl.Vlans; }
        }
        private void editVlanCtrl_EnableApply(object sender, bool enable)
        {
            buttonOk.Enabled = enable;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (editVlanCtrl.UpdateInfo())
            {
                cancelClose = false;
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // UpdateInfo shows no message for an inverted range, so it is reported here.
                if (editVlanCtrl.MaxVlanId < editVlanCtrl.MinVlanId)
                {
                    MessageBox.Show("Min VLAN ID cannot be more than max.");
                }

                // buttonOk carries a DialogResult, which closes a modal form after the click, so
                // FormClosing must cancel that close when validation fails.
                cancelClose = true;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            cancelClose = false;
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void EditVLANForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cancelClose)
            {
                e.Cancel = true;
            }
        }
    }
}
