using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.LinkExpert
{
  /// <summary>
  /// Customized control for IPv4 configuration.
  /// </summary>
  public partial class IPv4Ctrl : BasePortPageCtrl
  {
    public IPv4Ctrl (IPortModel model)
      : base(model)
    {
      InitializeComponent();
    }

    /// <summary>
    /// Show port's attributes on control.
    /// </summary>
    /// <param name="portConfig">Port to show.</param>
    /// <returns>Setting status.</returns>
    public override bool Show(PortConfig portConfig)
    {
      // Returns false without touching the controls when the port has no IPv4 container.
      if (portConfig == null || portConfig.IPv4 == null)
      {
        return false;
      }
      // Show settings on control.
      this.checkBoxDHCP.CheckState = portConfig.IPv4.DHCP ? CheckState.Checked : CheckState.Unchecked;
      // Static addresses can be edited only while DHCP is off.
      this.gridCtrl.Enabled = this.checkBoxDHCP.CheckState == CheckState.Unchecked;
      this.buttonNew.Enabled = checkBoxDHCP.CheckState == CheckState.Unchecked;

      return true;
    }

    /// <summary>
    /// Show common attributes on control.
    /// </summary>
    /// <returns>Setting status.</returns>
    public override bool ShowMultiplePortConfig () 
    {
      if (Model == null || Model.PortsList == null)
		  {
        return false; 
      }
      
      // Check if all ports are DHCP, or some ports are DHCP.
      int countDHCP = 0;
      foreach (PortConfig port in Model.PortsList)
      {
        // A port with a null IPv4 container throws here; callers rely on every port having one.
        if (port.IPv4.DHCP)
        {
          countDHCP++;
        }
      }

      // Example with three ports: 0 DHCP gives Unchecked, 3 gives Checked, and 1 or 2 gives
      // Indeterminate unless the ports are aggregated.
      if (countDHCP == 0)
      {
        this.checkBoxDHCP.CheckState = CheckState.Unchecked;
      }
      else if (countDHCP == Model.PortsList.Count)
      {
        this.checkBoxDHCP.CheckState = CheckState.Checked;
      }
      else if (Model.Aggregated)
	      {
        // Aggregated ports share one address list, so a mixed DHCP state is shown as static
        // addressing.
        this.checkBoxDHCP.CheckState = CheckState.Unchecked;
      }
      else
	      {
        this.checkBoxDHCP.CheckState = CheckState.Indeterminate;
      }
      // Without aggregation several ports have no common address list, so the grid and its buttons
      // stay disabled.
      this.gridCtrl.Enabled = Model.Aggregated && this.checkBoxDHCP.CheckState == CheckState.Unchecked;

      this.buttonNew.Enabled = Model.Aggregated && checkBoxDHCP.CheckState == CheckState.Unchecked;
      this.buttonRemove.Enabled = Model.Aggregated && this.EnableRemove;
      this.buttonEdit.Enabled = Model.Aggregated && this.EnableEdit;                       

      return true;
    }

    /// <summary>      
    /// Customized method to create datatable and load datagrid.
    /// </summary>
    public override bool LoadCtrl ()
    {
      DataTable table = this.gridCtrl.DTbl;
	    if (table == null)
		  {
        // Create data table structure for grid.
        table = new DataTable();
        // The wrapper column keeps the IPvAddress object so a selected row maps back to the model
        // entry.
        table.Columns.Add(Resource.IDS_WRAPPER, typeof(object));
        table.Columns.Add(Resource.IDS_IP_ADDRESS, typeof(string));
        // The prefix column is Int16, so the value assigned from address.Prefix must fit that
        // type.
        table.Columns.Add(Resource.IDS_IP_PREFIX, typeof(Int16));

        table.Columns[Resource.IDS_WRAPPER].ReadOnly = true;
        table.Columns[Resource.IDS_IP_ADDRESS].ReadOnly = true;
        table.Columns[Resource.IDS_IP_PREFIX].ReadOnly = true;
		  }

      // Update table with items from port.
      if (!this.UpdateGrid(table))
	      {
        return false;
      }

      return this.gridCtrl.LoadGrid(table);
    }

    /// <summary>
    /// Update DataTable from the presented port.
    /// </summary>
    /// <param name="table">DataTable result addresses</param>
    /// <returns>Operation status</returns>
    public override bool UpdateGrid (System.Data.DataTable table = null)
	  {
      if (this.gridCtrl == null || Model == null)
      {
        return false;
      }

      if (table == null)
      {
        table = this.gridCtrl.DTbl;
      }
      // A table is reused from the grid when present; the columns are built only the first time.
      if (table == null || table.Rows == null)
      {
        return false;
      }

      // Show the addresses of the presented port.
      PortConfig port = Model.PresentedPort;
      // Rows always come from the presented port only, even when several ports are selected.
      if (port == null || port.IPv4 == null || port.IPv4.Addresses == null)
      {
        return false;
      }

      // Copy all addresses from port to DataTable
      table.Rows.Clear();
      foreach (KeyValuePair<string, IPvAddress> pair in port.IPv4.Addresses)
      {
        IPvAddress address = pair.Value;
        DataRow row = table.NewRow();
        row[Resource.IDS_WRAPPER] = address;
        row[Resource.IDS_IP_ADDRESS] = address.Address;
        row[Resource.IDS_IP_PREFIX] = address.Prefix;

        // Add the datarow to local port datatable.
        table.Rows.Add(row);
      }

      // Update GridView in GUI thread
      this.gridCtrl.Update();

      return true;
    }

    /// <summary>      
    /// Update the port attributes from IPv4 controls.
    /// </summary>
    /// <param name="port">Port to update</param>
    /// <returns>Setting status</returns>
    public override bool UpdatePort (PortConfig port)
    {
      if (port == null)
      {
        return false;
      }

      IPv4Container container = port.IPv4;
	    if (container == null)
	    {
        return false;
      }

      // Update DHCP, if it's not Indeterminate state (mix multi port config state)
      if (this.checkBoxDHCP.Enabled && this.checkBoxDHCP.CheckState != CheckState.Indeterminate)
	    {
        container.DHCP = this.checkBoxDHCP.CheckState == CheckState.Checked;
      }

      return true;
    }
    
    /// <summary>
    /// Handler to add new IP address from edit form to the grid.
    /// Available only if grid is enabled.
    /// </summary>
    /// <param name="sender">New button object</param>
    /// <param name="e">Related event data</param>
    private void buttonNew_Click(object sender, EventArgs e)
	  {
      // In multiple port configuration all ports should have the same address space
      // so we use PortsList[0] to resolve the validator.
      if (Model == null || Model.PortsList == null || Model.PortsList == null || Model.PortsList.Count == 0 || 
          Model.PortsList[0] == null || Model.PortsList[0].IPv4 == null)
      {
        return;
      }
      // The validator is taken from the first port, so its address data is loaded before the edit
      // form opens.
      Model.PortsList[0].LoadIPvPorts(IPvType.IPV4);

      // The form writes into a temporary address, and ports are changed only when the user
      // confirms with OK.
      IPvTempAddress tempAddr = new IPvTempAddress();
      EditIPAddressForm form = new EditIPAddressForm(IPvType.IPV4, Model.PortsList[0].IPv4.Validator, tempAddr);
      if (DialogResult.OK == form.ShowDialog())
      {
        // Add the new address to all ports are in Model.Ports2Update.
        foreach (PortConfig port in Model.Ports2Update)
        {
          if (port.IPv4 != null)
          {
            port.IPv4.Add(tempAddr);
          }
        }

        UpdateGrid();
        UpdateRemoveEdit();
        FireEnableApply(true);
      }
    }
    
    /// <summary>
    /// Edit IP address through IP address form.
    /// Available only if grid is enabled and user selected one (and only one) address to edit.
    /// </summary>
    /// <param name="sender">New button object</param>
    /// <param name="e">Related event data</param>
    private void buttonEdit_Click(object sender, EventArgs e)
    {
      List<IPvAddress> selected = this.gridCtrl.GetSelected();
      // Edit needs exactly one selected address; zero or several do nothing.
      if (selected == null || selected.Count != 1 || selected[0] == null || Model == null || Model.Ports2Update == null)
      {
        return;
      }

      // Create a temp copy of current IPv4 address to edit. VALIDATION need to be performed on temp copy!
      IPvAddress orgAddress = selected[0];
      // The form validates and edits a copy so that a cancelled edit leaves the original address
      // unchanged.
      IPvTempAddress tempAddress = new IPvTempAddress(orgAddress.Address, orgAddress.Prefix, orgAddress.MasterIP);

      // In multiple port configuration all ports should have the same address space
      // so we use PortsList[0] to resolve the validator.
      EditIPAddressForm form = new EditIPAddressForm(IPvType.IPV4, Model.PortsList[0].IPv4.Validator, tempAddress);
      if (form.ShowDialog() == DialogResult.OK)
	    {
        // Update original address with new values.
        foreach (PortConfig port in Model.Ports2Update)
        {
          if (port.IPv4 != null)
          {
            // Edit each address in all ports are in Model.Ports2Update.
            port.IPv4.Edit(orgAddress, tempAddress);
          }
        }

        UpdateGrid();
        UpdateRemoveEdit();
        FireEnableApply(true);
      }
    }
    
    /// <summary>
    /// Handler to remove (delete) address.
    /// Available only if grid is enabled and user selected at least one address to delete.
    /// </summary>
    /// <param name="sender">Remove button object</param>
    /// <param name="e">Related event data</param>
    private void buttonRemove_Click(object sender, EventArgs e)
    {
      List<IPvAddress> selectedAddresses = this.gridCtrl.GetSelected();
      if (selectedAddresses == null || selectedAddresses.Count == 0 || Model == null || Model.Ports2Update == null)
      {
        return;
      }

      // Remove all addresses are selected by used from all ports are in Model.Ports2Update.
      foreach (IPvAddress address in selectedAddresses)
      {
        // Removal is by address string, so each port drops its entry with that address even when
        // it holds a separate object.
        string addr = address.Address;
        foreach (PortConfig port in Model.Ports2Update)
        {
          port.IPv4.Remove(addr);
        }
      }
      
      // Update datatable.
      UpdateGrid();
      UpdateRemoveEdit();
      FireEnableApply(true);
    }

    /// <summary>
    /// Enable/disable grid control if DHCP is enabled/disabled respectively.
    /// </summary>
    /// <param name="sender">DHCP object</param>
    /// <param name="e">Related event data</param>
    private void checkBoxDHCP_CheckedChanged(object sender, EventArgs e)
    {
      if (Model == null || Model.Ports2Update == null)
      {
        return;
      }

      // Assigns the grid state and the local flag in one expression; notDHCP is true when DHCP is
      // unchecked.
      bool notDHCP = this.gridCtrl.Enabled = !checkBoxDHCP.Checked;

      // Turning DHCP on deletes every static address on all ports to update, not only from the
      // grid; turning it off again does not restore them.
      if (!notDHCP && this.checkBoxDHCP.CheckState == CheckState.Checked)
      {
        // Remove all addresses in table data and in all ports.
        foreach (PortConfig port in Model.Ports2Update)
        {
          port.IPv4.RemoveAll();
        }
        UpdateGrid();
        this.gridCtrl.Empty();
      }
      // In a multi-port, non-aggregated selection, turning DHCP off leaves the buttons unchanged
      // because there is no common address list to edit.
      if (!notDHCP || Model.SinglePort != null || Model.Aggregated)
      {
        // New stays disabled once the presented port's address list is full.
        this.buttonNew.Enabled = notDHCP && !this.IsFull;
        this.buttonEdit.Enabled = notDHCP && this.EnableEdit;
        this.buttonRemove.Enabled = notDHCP && this.EnableRemove;            
      }

      FireEnableApply(true);
    }

    /// <summary>
    /// Selected changed event from grid control.
    /// </summary>
    /// <param name="sender">Sender object</param>
    private void gridCtrl_SelectedChanged (object sender)
    {
      this.UpdateRemoveEdit();
    }

    /// <summary>
    /// Update edit and remove buttons.
    /// </summary>
    public void UpdateRemoveEdit ()
    {
      this.buttonRemove.Enabled = this.EnableRemove;
      this.buttonEdit.Enabled = this.EnableEdit;
    }

    /// <summary>
    /// Check if grid has exactly on selected item.
    /// </summary>
    private bool EnableEdit
    {
      get
      {
        // Edit and remove work only on a single port or on aggregated ports, where one address
        // list stands for all of them.
        if (Model == null || Model.SinglePort == null && !Model.Aggregated)
        {
          return false;
        }

        // Get selected rows.
        List<IPvAddress> selectedAddresses = this.gridCtrl.GetSelected();
        return selectedAddresses != null && selectedAddresses.Count == 1;
      }
    }

    /// <summary>
    /// Check if grid has one or more selected item.
    /// </summary>
    private bool EnableRemove
    {
      get
      {
        if (Model == null || Model.SinglePort == null && !Model.Aggregated)
        {
          return false;
        }

        // Get selected rows.
        List<IPvAddress> selectedAddresses = this.gridCtrl.GetSelected();
        return selectedAddresses != null && selectedAddresses.Count > 0;
      }
    }

    /// <summary>
    /// Check if grid is full or not.
    /// </summary>
    private bool IsFull
    {
      get
      {
        if (Model == null || Model.PresentedPort == null || Model.PresentedPort.IPv4 == null)
        {
          // With no presented port the list counts as full, which keeps the New button disabled.
          return true;
        }
        return Model.PresentedPort.IPv4.IsFull;
      }
    }

    /// <summary>
    /// Aggregate port, or null if no common source exists.
    /// </summary>
    public override PortConfig AggregPort
    {
      get
      {
        return base.AggregPort;
      }
      set
      {
        base.AggregPort = value;

        // When ports aggregate - uncheck DHCP and enable New button.
        this.checkBoxDHCP.CheckState = CheckState.Unchecked;
        if (value != null)
        {
          this.buttonNew.Enabled = true;
          this.gridCtrl.Enabled = true;
          this.buttonEdit.Enabled = this.EnableEdit;
          this.buttonRemove.Enabled = this.EnableRemove;
        }

        // Update grid 
        this.Init();
      }
    }
  }
}
