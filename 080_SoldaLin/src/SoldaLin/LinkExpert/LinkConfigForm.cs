/*
 * Runs a modal dialog that edits one or more links through a shared ILinkModel, from which the
 * general, VLAN and IP pages are each built. Show builds the model, checks it and the pages with
 * Init, and only then shows the form. OK leads to Apply, which first writes each page into the
 * model and then applies links, physical media and end ports; any other result calls
 * BackToDefault. OK starts disabled and is turned on by the pages' EnableApply events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NreAPI;
using DaldeTix;

namespace SoldaLin.LinkExpert
{
    /// <summary>
    /// Manages the configuration of one or more links, as PortConfigForm does for ports: the general
    /// page (link name, the ports at both ends, physical media), the VLANs of both ends and their IP
    /// addresses. OK writes the pages into the links and their ports; anything else puts the model
    /// back to what it was.
    /// </summary>
    public class LinkConfigForm : Form
    {
        private readonly ILinkModel _model;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private TabPage tabPageVLAN;
        private TabPage tabPageIP;
        private LinkGeneralPageCtrl generalCtrl;
        private LinkVLANsPageCtrl vlansCtrl;
        private LinkIPvPageCtrl ipCtrl;
        private Button buttonOK;
        private Button buttonCancel;

        public LinkConfigForm(ILinkModel model)
        {
            // As in PortConfigForm, the model is stored before the pages are made from it.
            _model = model;
            InitializeComponent();
        }

        /// <summary>
        /// Static function to create and show form.
        /// </summary>
        /// <param name="listLinks">Links to configure.</param>
        /// <param name="vlanManager">VlanManager</param>
        /// <param name="mode">Configuration mode</param>
        public static void Show(List<LinkHelper> listLinks, VlanManager vlanManager, ELinkXpertMode mode = ELinkXpertMode.LinkConfig)
        {
            LinkModel model = new LinkModel(listLinks, vlanManager, mode);
            LinkConfigForm linkConfig = new LinkConfigForm(model);
            // When Init fails the form is never shown, and the model is neither applied nor reset.
            if (linkConfig.Init())
            {
                DialogResult res = linkConfig.ShowDialog();
                if (DialogResult.OK == res)
                {
                    linkConfig.Apply();
                }
                else
                {
                    // Any result but OK, including closing the window, resets the model.
                    model.BackToDefault();
                }
            }
        }

        private bool Init()
        {
            // Refuses a missing model, an empty link list or a null first entry before any page
            // reads it.
            if (_model == null || _model.LinkList == null || _model.LinkList.Count == 0 || _model.LinkList[0] == null)
                return false;
            if (!generalCtrl.Init())
                return false;
            // The VLAN page is disabled when the links cannot share VLANs (see its constructor).
            if (vlansCtrl.Enabled && !vlansCtrl.Init())
                return false;
            if (!ipCtrl.Init())
                return false;
            // In VLAN configuration mode the dialog opens on the VLAN tab, unless that page is
            // disabled.
            if (_model.ConfigMode == ELinkXpertMode.LinkVLANConfig && vlansCtrl.Enabled)
                tabControl.SelectedTab = tabPageVLAN;
            return true;
        }

        /// <summary>
        /// Writes every page into the model, then applies the links and the ports at both ends.
        /// </summary>
        private void Apply()
        {
            // All pages are written into the model before any link or port is applied.
            generalCtrl.UpdateCtr();
            if (vlansCtrl.Enabled)
                vlansCtrl.UpdateCtr();
            // Unlike the VLAN page, the IP page is written even when a switched interface has
            // disabled it.
            ipCtrl.UpdateCtr();

            foreach (LinkHelper link in _model.LinkList)
            {
                link.Apply();
                if (link.PhysicalMedia != null)
                    link.PhysicalMedia.Apply();
            }
            // Ports of the source and destination ends; an end with no port model or no
            // Ports2Update list is skipped.
            foreach (IPortModel ends in new[] { _model.SrcModel, _model.DestModel })
            {
                if (ends == null || ends.Ports2Update == null)
                    continue;
                foreach (PortConfig port in ends.Ports2Update)
                    port.Apply();
            }
        }

        private void Page_EnableApply(object sender, bool enable)
        {
            // Any page's EnableApply turns OK on, whichever flag it passes; OK starts disabled and
            // is the AcceptButton, so neither a click nor Enter accepts until some page raises it.
            buttonOK.Enabled = true;
        }

        private void generalCtrl_SwitchinterfaceChanged(object sender, bool switched)
        {
            // A switched interface carries no addresses, as in PortConfigForm.
            ipCtrl.Enabled = !switched;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult makes ShowDialog in Show return OK, which leads to Apply.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void linkConfig_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpManager.RunHelp("Link Configuration");
        }

        /// <summary>
        /// The IP page gets both ends' port models, or null for each when there is no model, so
        /// reading the ends here does not throw before Init rejects a null model.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPageVLAN = new System.Windows.Forms.TabPage();
            this.tabPageIP = new System.Windows.Forms.TabPage();
            this.generalCtrl = new SoldaLin.LinkExpert.LinkGeneralPageCtrl(_model);
            this.vlansCtrl = new SoldaLin.LinkExpert.LinkVLANsPageCtrl(_model);
            this.ipCtrl = new SoldaLin.LinkExpert.LinkIPvPageCtrl(_model == null ? null : _model.SrcModel, _model == null ? null : _model.DestModel);
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pages
            // 
            this.generalCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.generalCtrl.EnableApply += new SoldaLin.LinkExpert.EnableApplyEventHandler(this.Page_EnableApply);
            this.generalCtrl.SwitchinterfaceChanged += new SoldaLin.LinkExpert.SwitchedInterfaceChangedEventHandler(this.generalCtrl_SwitchinterfaceChanged);
            this.vlansCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vlansCtrl.EnableApply += new SoldaLin.LinkExpert.EnableApplyEventHandler(this.Page_EnableApply);
            this.ipCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ipCtrl.EnableApply += new SoldaLin.LinkExpert.EnableApplyEventHandler(this.Page_EnableApply);
            this.tabPageGeneral.Controls.Add(this.generalCtrl);
            this.tabPageGeneral.Text = Resource.IDS_GENERAL_TAB;
            this.tabPageVLAN.Controls.Add(this.vlansCtrl);
            this.tabPageVLAN.Text = Resource.IDS_VLAN_TAB;
            this.tabPageIP.Controls.Add(this.ipCtrl);
            this.tabPageIP.Text = Resource.IDS_IPV4_TAB + " / " + Resource.IDS_IPV6_TAB;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageVLAN);
            this.tabControl.Controls.Add(this.tabPageIP);
            this.tabControl.Location = new System.Drawing.Point(8, 8);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(650, 580);
            this.tabControl.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(502, 596);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(583, 596);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // LinkConfigForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(666, 628);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Configuration";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.linkConfig_HelpRequested);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
