/*
 * Edits one VLAN or creates a range of VLANs inside a host form. LoadCtrl must run first: it
 * records the VLAN being edited, the trunk flag and the IDs already in use, then fills the
 * controls. UpdateInfo later copies the controls back, either into the edited IVlan or into a
 * fresh list of VlanTemp objects exposed by Vlans. Every user edit raises EnableApply(true) so the
 * host can enable its Ok button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NreAPI;
using System.Drawing;

namespace SoldaLin.LinkExpert
{
	public partial class EditVLANCtrl : UserControl
	{
        /// <summary>
        /// Raised with true after any edit to a field; skipped when nobody has subscribed.
        /// </summary>
        public event EnableApplyEventHandler EnableApply;

        /// <summary>
        /// Receives the new VLANs built by UpdateInfo; created only when no existing VLAN is being
        /// edited, so it stays null in edit mode.
        /// </summary>
        private List<NreAPI.IVlan> _vlans = null;
        /// <summary>
        /// IDs already in use, checked for conflicts when new VLANs are created; may be null or
        /// empty.
        /// </summary>
        private List<int> _existVlans = null;

        internal IVlan vlan { get; set; }
        internal bool IsTrunked { get; set; }
        public bool SingleVlan
        {
            get
            {
                // True unless the link is trunked and a new VLAN is being created; only that case
                // allows an ID range.
                return !IsTrunked || vlan != null;
            }
        }

        public EditVLANCtrl()
		{
			InitializeComponent();
        }

        public bool LoadCtrl(bool trunked, IVlan value, int id, List<int> existVlans, VlanManager vlanManager)
        {
            vlan = value;
            
            IsTrunked = trunked;

            _existVlans = existVlans;
            
            if (vlanManager == null)
                return false;

            // An existing VLAN's own ID overrides the id argument; -1 returns before any control
            // is touched.
            if (value != null)
                id = value.Id;

            if (id == -1)
            {
                return false;
            }

            // Both spinners accept 1 to 4096, so an id outside that range throws. In single mode a
            // changed Min value also runs its handler, which copies it to Max and writes a default
            // service name before the branch below overwrites the fields.
            numericUpDownIdMin.Value = id;
            numericUpDownIdMax.Value = id;
            
            if (SingleVlan == false)
            {
                // "Service" is the marker UpdateInfo reads to name each VLAN in the range after
                // its own ID.
                textBoxServiceName.Text = "Service";
            }
            else
            {
                try
                {
                    numericUpDownIdMax.Enabled = false;
                    if (vlan != null)
                    {
                        textBoxServiceName.Text = vlan.ServiceName;
                        textBoxLable.Text = vlan.Lable;
                        comboBoxColor.SelectedColor = vlan.VlanColor;
                    }
                    else
                    {
                        textBoxServiceName.Text = "Service" + id.ToString();
                        textBoxLable.Text = textBoxServiceName.Text;
                        comboBoxColor.SelectedColor = Color.Black;                    
                    }

                    // Hiding the Max spinner leaves one ID to edit; the Min handler keeps Max
                    // equal to it.
                    numericUpDownIdMax.Visible = false;
                    this.labelIdRange.Visible = false;
                }
                catch
                {
                    return false;
                }
            }
            
            if (vlan == null)
            {
                _vlans = new List<IVlan>();
            }

            return false;
        }

        public List<IVlan> Vlans
        {
            get { return _vlans; }
        }

        /// <summary>
        /// Returning false keeps the host dialog open. In edit mode the fields are written straight
        /// into the IVlan with no range or reserved-ID check.
        /// </summary>
        public bool UpdateInfo()
        {
            if (vlan != null)
            {
                vlan.ServiceName = textBoxServiceName.Text;
                vlan.Lable = textBoxLable.Text;
                vlan.VlanColor = comboBoxColor.SelectedColor;
                vlan.Id = Convert.ToInt32(numericUpDownIdMin.Value);
            }
            else if (_vlans != null)
            {
                if (numericUpDownIdMin.Value > numericUpDownIdMax.Value)
                {
                    return false;
                }

                // Cleared on each call so a retried Ok does not keep VLANs from the previous
                // attempt.
                _vlans.Clear();

                bool emptyList = _existVlans == null || _existVlans.Count == 0;
                
                bool agreeReplace = false;

                if (emptyList == false)
                {
                    bool bExist = false;

                    for (decimal i = numericUpDownIdMin.Value; i <= numericUpDownIdMax.Value; i++)
                    {
                        int id = Convert.ToInt32(i);
                        if (_existVlans.Contains(id))
                        {
                            bExist = true;
                            break;
                        }
                    }

                    // Cancel aborts; No keeps the range but skips IDs already in use; Yes adds
                    // them as well.
                    if (bExist)
                    {
                        DialogResult dlgResult = MessageBox.Show("The VLAN number you have assigned is already in use.\nWould you like to replace it ?", "VLAN Replace", MessageBoxButtons.YesNoCancel);
                        if (dlgResult == DialogResult.Cancel)
                            return false;

                        if (dlgResult == DialogResult.Yes)
                            agreeReplace = true;
                    }
                }

                bool bReservedVlansRange = false;
                for (decimal i = numericUpDownIdMin.Value; i <= numericUpDownIdMax.Value; i++)
                {
                    if ((emptyList || agreeReplace || !_existVlans.Contains(Convert.ToInt32(i))))
                    {
                        //1 and 1002-1006 vlans are reserved and cannot be changed.
                        if (VlanManager.IsReservedVlanId(Convert.ToInt32(i)))
                        {
                            bReservedVlansRange = true;
                            continue;
                        }

                        IVlan value = new VlanTemp();
                        // For range 10-12 with the name left as "Service", this yields Service10,
                        // Service11 and Service12, each label equal to its name.
                        if (textBoxServiceName.Text == "Service")
                            value.ServiceName = "Service" + i.ToString();
                        else
                            value.ServiceName = textBoxServiceName.Text;

                        if (textBoxServiceName.Text == "Service")
                            value.Lable = value.ServiceName;
                        else
                            value.Lable = textBoxLable.Text;

                        value.VlanColor = comboBoxColor.SelectedColor;

                        value.Id = Convert.ToInt32(i);

                        _vlans.Add(value);
                    }
                }
                // Reserved IDs are skipped, not fatal to the loop: for 1000-1003, VLANs 1000 and
                // 1001 stay in Vlans, yet false is returned after the message.
                if (bReservedVlansRange)
                {
                    MessageBox.Show("VLANs 1, 1002-1006 cannot be changed/created.");
                    return false;
                }
            }

			return true;
        }

        public Decimal MaxVlanId
        {
            get { return numericUpDownIdMax.Value; }
        }

        public Decimal MinVlanId
        {
            get { return numericUpDownIdMin.Value; }
        }
        private void textBoxServiceName_TextChanged(object sender, EventArgs e)
        {
            // The label follows every service-name change, replacing whatever the user typed
            // there.
            textBoxLable.Text = textBoxServiceName.Text;
            FireEnableApply(true);
        }

        private void textBoxLable_TextChanged(object sender, EventArgs e)
        {
            FireEnableApply(true);
        }

        private void numericUpDownIdMin_ValueChanged(object sender, EventArgs e)
        {
            if (SingleVlan == false)
            {
                textBoxServiceName.Text = "Service";
            }
            else 
            {
                // Keeps Max equal to Min so UpdateInfo builds exactly one VLAN.
                numericUpDownIdMax.Value = numericUpDownIdMin.Value;
                textBoxServiceName.Text = "Service" + numericUpDownIdMin.Value.ToString();
            }

            FireEnableApply(true);
        }

        private void numericUpDownIdMax_ValueChanged(object sender, EventArgs e)
        {
            if (SingleVlan == false)
            {
                textBoxServiceName.Text = "Service";
            }
            else
            {
                // The default name uses Min, the only ID in single mode.
                textBoxServiceName.Text = "Service" + numericUpDownIdMin.Value.ToString();
            }

            FireEnableApply(true);
        }

        private void comboBoxColor_ColorChanged(object sender, ColorChangeArgs e)
        {
            FireEnableApply(true);
        }

        private void FireEnableApply(bool enable)
        {
            if (EnableApply != null)
                EnableApply(this, enable);
        }

        private void numericUpDownIdMin_Validating(object sender, CancelEventArgs e)
        {
            decimal val = numericUpDownIdMin.Value;
        }

	}    
}
