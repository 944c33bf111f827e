using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NreAPI;
using DaldeTix;

namespace SoldaLin.LinkExpert
{
  /// <summary>
  /// This form manages single or multi port configuration according to given model.
  /// </summary>
  public partial class PortConfigForm : Form
  {
    private IPortModel _model = null;

    public PortConfigForm (IPortModel model)
    {
      // The model is stored before InitializeComponent because the designer code passes _model to
      // each tab control's constructor; swapping these lines would hand null to every page.
      _model = model;
      InitializeComponent();
    }

    /// <summary>
    /// Initialize form controls according to model.
    /// </summary>
    /// <returns>Initialization status</returns>
    private bool Init ()
    {
      // Every page reads the first port, so an empty list or a null first entry aborts before any
      // control is initialized and the dialog is never shown.
      if (this._model == null || this._model.PortsList == null || this._model.PortsList.Count == 0 || this._model.PortsList[0] == null)
      {
        return false;
      }

      // Initialize general controls.
      if (!this.generalCtrl.Init())
      {
        return false;
      }
      // Initialize IPv4 controls.
      if (!this.ipv4Ctrl.Init())
      {
        return false;
      }
      // Initialize IPv6 controls.
      if (!this.ipv6Ctrl.Init())
      {
        return false;
      }      
      // Initialize VLAN controls.
      if (!this.VLANCtrl.Init())
      {
        return false;
      }      

      // VLAN should be first page in case of VLAN configuration.
      if (this._model.ConfigMode == ELinkXpertMode.PortVLANConfig ||
          this._model.ConfigMode == ELinkXpertMode.LinkVLANConfig)
      {
        // Index 1 is the VLAN page because the designer adds pages in the order General, VLAN,
        // IPv4, IPv6.
        this.tabControl.SelectedIndex = 1;
      }      

      return true;
    }
     
    /// <summary>
    /// Static function to create and show form.
    /// </summary>
    /// <param name="listPorts">Ports to configure.</param>
    /// <param name="vlanManager">VlanManager</param>
    /// <param name="mode">Configuration mode</param>
    public static void Show(List<PortConfig> listPorts, VlanManager vlanManager, ELinkXpertMode mode = ELinkXpertMode.PortConfig)
    {
      PortModel model = new PortModel(listPorts, mode, vlanManager, null);
      PortConfigForm portConfig = new PortConfigForm(model);
      // When Init fails the dialog is not shown and neither Apply nor BackToDefault runs.
      if (portConfig.Init())
      {
        DialogResult res = portConfig.ShowDialog();
        if (DialogResult.OK == res)
        {
          portConfig.Apply();          
        }
		else
		{
          // Any result other than OK, including closing the window, resets the model.
          model.BackToDefault();
		}
      }
    }

    /// <summary>
    /// Apply changes from controls to the port or ports.
    /// </summary>
    private void Apply ()
    {
      if (this._model == null || this._model.PortsList == null)
      {
        return;
      }

      // Update controls.
      this.generalCtrl.UpdateCtr();
      // All pages write their state into the model before any port is applied, so the aggregate
      // copy below sees every page's edits.
      this.ipv6Ctrl.UpdateCtr();
      this.ipv4Ctrl.UpdateCtr();
      this.VLANCtrl.UpdateCtr();

      // Update port 
      PortConfig aggregPort = this.generalCtrl.AggregPort;
      if (aggregPort != null)
      {
        // The aggregate port is applied first, then its settings are copied onto each selected
        // port before that port applies, so all ports end with identical settings.
        aggregPort.Apply();  // For internal links.
        foreach (PortConfig port in this._model.PortsList)
        {
          port.CopyFrom(aggregPort);
          port.Apply();
        }
      }
      else
      {
        foreach (PortConfig port in this._model.PortsList)
        {
          port.Apply();
        }
      }
    }

    /// <summary>
    /// Enable Apply button - on controls changes.
    /// </summary>
    /// <param name="sender">Sender control</param>
    /// <param name="enable">Enable/disable status</param>
    private void generalCtrl_EnableApply (object sender, bool enable)
    {
      // The enable argument is ignored; any change from a page turns OK on and nothing here turns
      // it off again.
      this.EnableApply(true);
    }

    /// <summary>
    /// Enable Apply button - on controls changes.
    /// </summary>
    /// <param name="sender">Sender control</param>
    /// <param name="enable">Enable/disable status</param>
    private void VLANCtrl_EnableApply (object sender, bool enable)
    {
      this.EnableApply(true);
    }

    /// <summary>
    /// Enable Apply button - on controls changes.
    /// </summary>
    /// <param name="sender">Sender control</param>
    /// <param name="enable">Enable/disable status</param>
    private void IPv6Ctrl_EnableApply (object sender, bool enable)
    {
      this.EnableApply(true);
    }

    /// <summary>
    /// Enable Apply button - on controls changes.
    /// </summary>
    /// <param name="sender">Sender control</param>
    /// <param name="enable">Enable/disable status</param>
    private void IPv4Ctrl_EnableApply (object sender, bool enable)
    {
      this.EnableApply(true);
    }
    
    /// <summary>
    /// Update tab controls before we switch tab.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">TabControlCancelEventArgs</param>
    private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
    {
      // Selecting uses the index from the order pages were added, not TabPage.TabIndex, so case 2
      // is the IPv4 page while the IPv6 control is refreshed there.
      switch (e.TabPageIndex)
      {
        case 0:
          break;
        case 1:
          this.VLANCtrl.UpdateRemoveEdit();
          break;
        case 2:
          this.ipv6Ctrl.UpdateRemoveEdit();
          break;
        case 3:
          this.ipv4Ctrl.UpdateRemoveEdit();
          break;
      }
    }    

    /// <summary>
    /// Apply button handler, enabled by Apply(true).
    /// </summary>
    /// <param name="sender">OK button object</param>
    /// <param name="e">Related event data</param>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
    
    /// <summary>
    /// Cancel button handler
    /// </summary>
    /// <param name="sender">Cancel button object</param>
    /// <param name="e">Related event data</param>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void EnableApply(bool enable)
    {
      this.buttonOK.Enabled = enable;
    }

    /// <summary>
    /// Switch port configuration event.
    /// </summary>
    /// <param name="sender">PortGeneralCtrl control</param>
    /// <param name="switched">Switch</param>
    private void generalCtrl_SwitchinterfaceChanged(object sender, bool switched)
    {
      // A switched interface locks every other page and part of the general page.
      generalCtrl.SwitchEnabled(!switched);
      ipv6Ctrl.Enabled = !switched;   
      ipv4Ctrl.Enabled = !switched;           
      VLANCtrl.Enabled = !switched;
    }

    /// <summary>
    /// Aggregates ports event
    /// </summary>
    /// <param name="sender">PortGeneralCtrl control</param>
    /// <param name="AggregPort">Port aggregated with all others</param>
    private void generalCtrl_AggregatedChanged(object sender, PortConfig AggregPort)
    {
      // Every page must receive the same aggregate port so that edits land on one shared source.
      VLANCtrl.AggregPort = AggregPort;
      ipv4Ctrl.AggregPort = AggregPort;
      ipv6Ctrl.AggregPort = AggregPort;
    }
    private void portConfig_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      RunHelp();
    }
    private void RunHelp()
    {
      HelpManager.RunHelp("Port Configuration");
    }
  }
}
