using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DxAPI;
using JalreTix.Analytics;
using NreAPI;
using NNetApplyServices;

namespace SoldaLin
{
    public partial class SelectedServicesCtrl : UserControl
    {
        #region Constructor 
        public SelectedServicesCtrl()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the control with the service levels, durations and details
        /// of the selected item.
        /// </summary>
        /// <param name="selItem"> Selected Item </param>
        public void FillSelectedServicesCtrl(ApplyServiceItem selItem)
        {
            // SelectedItem is stored before the null check, so after a null call the event
            // handlers also see null and skip the drawing-only checkbox rules.
            SelectedItem = selItem;
            if (SelectedItem == null)
                return;

            ApplyServices tmp = ApplyServices.ServiceManager;
            if (tmp == null)
                return;

            List<ServiceLevel> listHWSL = tmp.HWSerLevelList;
            List<ServiceLevel> listSWSL = tmp.SWSerLevelList;
            if (listHWSL == null || listSWSL == null)
                return;

            //remove UCSS SOFTWARE UPGRADE service from the list
            ServiceLevel serviceToRemove = listSWSL.Find(t => t.Description.Contains("UCSS SOFTWARE UPGRADE"));
            if (serviceToRemove != null)
                listSWSL.Remove(serviceToRemove);

            List<string> tmpHWSL = SelectedItem.GetAvailableHWServices(listHWSL);
            List<string> tmpSWSL = SelectedItem.GetAvailableSWServices(listSWSL);
            //in some cases it is necessary to enlarge the dropdown in order to display all text 
            CalculateComboWidth(tmpHWSL, true);
            CalculateComboWidth(tmpSWSL, false);

            if (tmpSWSL != null && tmpHWSL != null)
            {
                HWSL = tmpHWSL;
                String sHWCode = (SelectedItem.HwServiceLevel == null || SelectedItem.HwServiceLevel.Equals(String.Empty)) ? Resource.IDS_NONE : SelectedItem.HwServiceLevel;
                // The item stores a service code, but the combo lists display text, so the code is
                // translated through Code2HWSL. A code missing from the map shows as none, and so
                // does an item with no code, which is looked up as the none text.
                SelectedHWSL = tmp.Code2HWSL.Contains(sHWCode) ? tmp.Code2HWSL[sHWCode].ToString(): Resource.IDS_NONE;

                // The stored duration is applied first and then overridden below. A hardware
                // duration can never show alongside a level of none, even if the item saved one.
                comboBoxHWPSel.SelectedItem = SelectedItem.HwServiceLength == null || SelectedItem.HwServiceLength.Equals(String.Empty) ? Resource.IDS_NONE : SelectedItem.HwServiceLength;
                if (SelectedHWSL.Equals(Resource.IDS_NONE))
                {//set duration to none in case the service level is none as well;
                    comboBoxHWPSel.SelectedItem = Resource.IDS_NONE;
                }
                SWSL = tmpSWSL;
                String str = (SelectedItem.SwServiceLevel == null || SelectedItem.SwServiceLevel.Equals(String.Empty)) ? Resource.IDS_NONE : SelectedItem.SwServiceLevel;
                // The software level goes through the same code-to-text lookup as the hardware
                // one, with the same fallback to none.
                SelectedSWSL = tmp.Code2SWSL.Contains(str) ? tmp.Code2SWSL[str].ToString() : Resource.IDS_NONE;
                comboBoxSWPSel.SelectedItem = SelectedItem.SwServiceLength == null || SelectedItem.SwServiceLength.Equals(String.Empty) ? Resource.IDS_NONE : SelectedItem.SwServiceLength;
                if (SelectedSWSL.Equals(Resource.IDS_NONE))
                {//set duration to none in case the service level is none as well;
                    comboBoxSWPSel.SelectedItem = Resource.IDS_NONE;
                }
            }
            else // result list is empty;
            {
                // In this branch no item is selected in either combo. SetButtonApplyServicesState
                // therefore keeps Apply disabled until the user picks something.
                HWSL = new List<String>() { "None" };
                SWSL = new List<String>() { "None" };
            }

            // An empty name is shown as the all-devices entry, not as a blank label.
            InstanceName = ((SelectedItem.Name.Equals(String.Empty)) ? Resource.IDS_ALL_DEVICES : SelectedItem.Name);
            Source = SelectedItem.CreatedBy;
            Path = SelectedItem.FullName;
            Category = (SelectedItem.IsFDrawing()) ? Resource.IDS_DRAWING : SelectedItem.ProductCategory;

            //if the asset is 'Drawing' or None then the default action must be recusrsive to make 
            //services applicable to its children
            checkBoxRecursive.Checked = (Category.Equals(Resource.IDS_DRAWING) || Category.Equals(Resource.IDS_NONE));
            checkBoxToSelected.Checked = false;
            //deal with imported by DUI Item which don't have Children until inner tree node isn't being selected
            //so we must handle the situation when the selected item has no children;
            checkBoxRecursive.Enabled = SelectedItem.Children != null && SelectedItem.Children.Count > 0;
            checkBoxToSelected.Enabled = SelectedItem.Children != null && SelectedItem.Children.Count > 0;
            // If we have both None enable the Override button since at least iOne combo has more than one option
            checkBoxOverrideExisting.Enabled = (comboBoxHWSL.Items.Count > 1) || (comboBoxSWSL.Items.Count > 1);
            //Enable the Apply button if we have any option to select instead of none
            if ((comboBoxHWSL.Items.Count > 1) || (comboBoxSWSL.Items.Count > 1))
                SetButtonApplyServicesState();
            else
                buttonApplyServices.Enabled = false;
        }


        /// <summary>
        /// depending on the list of service levels set width of the compo box to 
        /// enable displaying of the items on the list;
        /// </summary>
        /// <param name="ListSLStr">a list of service levels based on which the width of combo box will be set</param>
        /// <param name="bHardwareList">true if HW combo, false in other cases</param>
        private void CalculateComboWidth(List<String> ListSLStr, Boolean bHardwareList)
        {
            ComboBox combo;
            if (bHardwareList)
                combo = comboBoxHWSL;
            else
                combo = comboBoxSWSL;

            if (combo == null || ListSLStr == null)
                return;

            // The graphics object is taken from the combo itself, so the measurement follows its
            // device context. The control's Font is used for the measured text.
            Graphics g = combo.CreateGraphics();
            int iWidth = combo.Width;
            foreach (String s in ListSLStr)
            {
                // MeasureString returns a float. The cast truncates it, so a 317.8 pixel string
                // counts as 317.
                iWidth = Math.Max(iWidth, (int)g.MeasureString(s, Font).Width);
            }
            // The result lies between the combo's own width and 420 pixels. For example, a 293 px
            // combo with a longest text of 510 px gets a 420 px dropdown, and with a longest text
            // of 200 px it stays at 293 px.
            iWidth = Math.Min(420, iWidth); // prevent too long container as depends on window resolution 
            combo.DropDownWidth = iWidth;
        }

        #endregion
        #region Event Handlers
        /// <summary>
        /// Called when combo with HW Service Levels selection changed;
        /// handle situation when None service is selected - in this case:
        /// Service Duration Length is automatical set to None
        /// </summary>
        private void comboBoxHWSL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 of the duration combos is the none entry from the designer list. Setting it
            // raises the duration handler, which runs the same state check again.
            if (comboBoxHWSL.SelectedItem.ToString().Equals(Resource.IDS_NONE))
                comboBoxHWPSel.SelectedIndex = 0;
            SetButtonApplyServicesState();
            MainForm.ServicesChanged = true;
        }

        /// <summary>
        /// Called when combo with SW Service Levels selection changed;
        /// handle situation when None service is selected - in this case:
        /// Service Duration Length is automatical set to None
        /// </summary>
        private void comboBoxSWSL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSWSL.SelectedItem.ToString().Equals(Resource.IDS_NONE))
                comboBoxSWPSel.SelectedIndex = 0;
            SetButtonApplyServicesState();
            MainForm.ServicesChanged = true;
        }

        /// <summary>
        /// invoke when combo with HWPSL changed
        /// </summary>
        private void comboBoxHWPSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonApplyServicesState();
            MainForm.ServicesChanged = true;
        }

        /// <summary>
        /// invoke when combo with SWPSL changed
        /// </summary>
        private void comboBoxSWPSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonApplyServicesState();
            MainForm.ServicesChanged = true;
        }

        /// <summary>
        /// This event handler is invoked when user pressed
        /// Apply Services button 
        /// </summary>
        private void buttonApplyToSons_Click(object sender, EventArgs e)
        {
            ApplyServicesToItem();
            // The grid is refreshed after the apply step, and only then is the changed flag
            // cleared. Any combo change sets the flag again.
            MainForm.RefreshGrid(SelectedItem);
            MainForm.ServicesChanged = false;
        }

        /// <summary>
        /// Called when user selected for applying changes only selected item;
        /// checkBoxRecursive must be unchecked
        /// </summary>
        private void checkBoxToSelected_CheckedChanged(object sender, EventArgs e)
        {
            // if we dealing with drawing option
            if (SelectedItem != null && SelectedItem.IsFDrawing())
            {
                // For a drawing, one of the two scopes must stay checked. Unchecking the last one
                // checks it again and shows the warning.
                if (!checkBoxToSelected.Checked && !checkBoxRecursive.Checked)
                {
                    //mandatory to choose one of the options checkboxToSelected or checkBoxRecursive;
                    checkBoxToSelected.Checked = true;
                    // Setting Checked here raises the other box's handler. That call sees one box
                    // checked and returns without recursing further.
                    checkBoxRecursive.Checked = false;
                    MessageBox.Show(
                        "Applying Cisco services to all device/drawing objects will affect its devices and/or components.\r\nPlease check Recursively or Selected.",
                        "DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // The two scopes exclude each other. Checking this box clears the recursive one, which
            // in turn raises its handler.
            if (checkBoxToSelected.Checked)
                checkBoxRecursive.Checked = false;
        }

        /// <summary>
        /// Called when user selected for applying changes to children item;
        /// checkBoxToSelected must be unchecked
        /// </summary>
        private void checkBoxRecursive_CheckedChanged(object sender, EventArgs e)
        {
            // if we dealing with drawing option
            if (SelectedItem != null && SelectedItem.IsFDrawing())
            {
                if (!checkBoxToSelected.Checked && !checkBoxRecursive.Checked)
                {
                    //mandatory to choose one of the options checkboxToSelected or checkBoxRecursive;
                    checkBoxRecursive.Checked = true;
                    checkBoxToSelected.Checked = false;
                    MessageBox.Show(
                        "Applying Cisco services to all device/drawing objects will affect its devices and/or components.\r\nPlease check Recursively or Selected.",
                        "DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // This mirrors the exclusion rule in the to-selected handler.
            if (checkBoxRecursive.Checked)
                checkBoxToSelected.Checked = false;

        }

        #endregion
        /// <summary>
        /// Enables Apply from the four combos. A duration of none is accepted only when the level
        /// on the same side is none too. When both durations are set, both levels must be real
        /// levels. Any combo with no selection disables the button.
        /// </summary>
        private void SetButtonApplyServicesState()
        {
            if (comboBoxHWPSel.SelectedItem == null || comboBoxHWSL.SelectedItem == null || comboBoxSWPSel.SelectedItem == null || comboBoxSWSL.SelectedItem == null)
            {
                buttonApplyServices.Enabled = false;                
                return;
            }
            //The button Apply must be enabled if all CBs have value different thens none
            if (comboBoxHWPSel.SelectedItem.Equals(Resource.IDS_NONE) && comboBoxSWPSel.SelectedItem.Equals(Resource.IDS_NONE))
            {//if service length is none then SL must be none as well
                // Both durations are none, so only an all-none choice can be applied.
                buttonApplyServices.Enabled = comboBoxHWSL.SelectedItem.Equals(Resource.IDS_NONE) && comboBoxSWSL.SelectedItem.Equals(Resource.IDS_NONE);
            }
            else if (!(comboBoxHWPSel.SelectedItem.Equals(Resource.IDS_NONE) || comboBoxSWPSel.SelectedItem.Equals(Resource.IDS_NONE)))
            {//check if none combo is selected and the else button must be disabled
                buttonApplyServices.Enabled = !(comboBoxHWSL.SelectedItem.Equals(Resource.IDS_NONE) || comboBoxSWSL.SelectedItem.Equals(Resource.IDS_NONE));
            }
            else// if one of CBs is None then the other one must be None as well
            {
                // Exactly one duration is none, so only the level on that side is checked, and it
                // must be none.
                buttonApplyServices.Enabled = ((comboBoxHWPSel.SelectedItem.Equals(Resource.IDS_NONE) && comboBoxHWSL.SelectedItem.Equals(Resource.IDS_NONE)) ||
                    (comboBoxSWPSel.SelectedItem.Equals(Resource.IDS_NONE) && comboBoxSWSL.SelectedItem.Equals(Resource.IDS_NONE)));
            }
        }
        
        /// <summary>
        /// Called when Apply Services button is pressed
        /// </summary>
        private void ApplyServicesToItem()
        {
            // Every field starts as none, and ApplyForChildren starts false. Only the override
            // flag comes from the UI at this point.
            ServiceLevelInfo tmpServiceInfo = new ServiceLevelInfo
            {
                SwServiceLength = Resource.IDS_NONE, SwServiceLevel = Resource.IDS_NONE, ServiceLength = Resource.IDS_NONE,
                HwServiceLevel = Resource.IDS_NONE, ApplyForChildren = false, OverIndServiceLevel = checkBoxOverrideExisting.Checked
            };
            ApplyServices tmp = ApplyServices.ServiceManager;
            if (tmp == null)
                return;

            if (comboBoxHWSL.SelectedItem == null || comboBoxSWSL.SelectedItem == null)
                return;

            //checking wether it is instance or model code;
            String sHWCode = comboBoxHWSL.SelectedItem.ToString().Equals(Resource.IDS_NONE) ? Resource.IDS_NONE : comboBoxHWSL.SelectedItem.ToString();
            String sSWCode = comboBoxSWSL.SelectedItem.ToString().Equals(Resource.IDS_NONE) ? Resource.IDS_NONE : comboBoxSWSL.SelectedItem.ToString();
            // The level codes are resolved by the service manager. On failure, nothing is applied
            // and the durations are never copied in.
            if (!tmp.UpdateServicesInfo(tmpServiceInfo, sHWCode, sSWCode))
            {
                MessageBox.Show("Unable to apply services due to internal error.",
                    "DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The durations are copied after the levels resolve, straight from the combo text.
            tmpServiceInfo.ServiceLength = comboBoxHWPSel.SelectedItem.ToString();
            tmpServiceInfo.SwServiceLength = comboBoxSWPSel.SelectedItem.ToString();

            // online analytics
            if (UsageTracker.Instance.IsUsageTrackerEnabled())
                UsageTracker.Instance.TrackEventValue("Configure", "Apply services (HW)", 
                    "Service level: " + sHWCode + " Period: " + tmpServiceInfo.ServiceLength);

            //apply rec
            if (checkBoxRecursive.Checked || checkBoxToSelected.Checked)
            {
                // The scope flag tells ApplyToSons whether to go recursive or stop at the selected
                // item's direct children. With neither box checked, this step is skipped.
                MainForm.ApplyToSons(tmpServiceInfo, SelectedItem, checkBoxRecursive.Checked);
            }
            //apply and override children which has existing ones;
            MainForm.ApplyAndOverride(tmpServiceInfo, SelectedItem);
            MainForm.UpdateTreeNodeStateIcon(SelectedItem);
            MainForm.RefreshTree();
        }
        #region Properties
        public ApplyServiceItem SelectedItem { get; set; }
        /// <summary>
        /// Write only
        /// </summary>
        public ApplyServicesForm MainForm
        {
            // The getter is private, so outside code can only assign the owning form.
            private get;
            set;
        }
        public string InstanceName 
        { 
            get
            {
                return labelInstName.Text;
            }
            set
            {
                labelInstName.Text = value;
            }
        }
        public string Path
        {
            get
            {
                return labelPath.Text;
            }
            set
            {
                labelPath.Text = value;
            }
        }
        public string Source
        {
            get
            {
                return labelSource.Text;
            }
            set
            {
                labelSource.Text = value;
            }
        }
        public List<string> HWSL
        {            
            set
            {
                comboBoxHWSL.Items.Clear();
                // The items are copied into an array before AddRange. The caller's list is never
                // modified by the combo.
                var tmp = new List<String>(value);
                String[] items = new String[tmp.Count];
                tmp.CopyTo(items);
                comboBoxHWSL.Items.AddRange(items);
            }
        }        
        public string Category
        {
            get
            {
                return labelCategory.Text;
            }
            set
            {
                labelCategory.Text = value;
            }
        }
        public List<string> SWSL
        {
            set
            {
                comboBoxSWSL.Items.Clear();
                var tmp = new List<String>(value);
                String[] items = new String[tmp.Count];
                tmp.CopyTo(items);
                comboBoxSWSL.Items.AddRange(items);
            }
        }
        public string SelectedHWSL
        {
            get
            {
                return comboBoxHWSL.SelectedItem.ToString();
            }
            set
            {
                // Any value not in the combo falls back to none. Callers can pass display text
                // without checking it first.
                String tmp = (comboBoxHWSL.Items.Contains(value)) ? value : Resource.IDS_NONE;
                comboBoxHWSL.SelectedItem = tmp;
            }
        }
        public string SelectedSWSL
        {
            get
            {
                return comboBoxSWSL.SelectedItem.ToString();
            }
            set
            {
                String tmp = (comboBoxSWSL.Items.Contains(value)) ? value : Resource.IDS_NONE;
                comboBoxSWSL.SelectedItem = tmp;
            }
        }
       
        /// <summary>
        /// This is read-only and reflects the checkbox state at the time it is read.
        /// </summary>
        public bool OverrideExisting
        {
            get
            {
                return checkBoxOverrideExisting.Checked;
            }
        }
        #endregion
    }
}
