/*
 * Combines two discount panels and a category/group filter, and forwards their apply and filter
 * actions to this control's own EventApplyDiscount and EventApplyFilter. The lower panel sits in
 * the split container's upper pane and starts collapsed. Callers set CategoryList, CustomGroupList
 * and VendorList before calling Init, because the combo boxes are filled from those lists only
 * then. ShowRelevantControls picks which panel is editable, and ActiveDiscount reads from that
 * panel.
 */
using Solbetia.SetDiscount;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Solbetia.NnetUI.Apply_Discounts
{
	public partial class DiscountCtrl : UserControl
	{
		/// <summary>
		/// While false, the category and group handlers skip EventApplyFilter, so setting the
		/// default text during InitComboBox raises no filter.
		/// </summary>
		internal bool bComboEventHandler;

		// constructor
		public DiscountCtrl()
		{
			InitializeComponent();
		}
		// Init
		public void		Init	()
		{
			discountCtrlAll.InstanceName = Const.GlobalDiscountPanelLabel;
			discountCtrlAll.EnableControls = true;
			discountCtrlSelect.InstanceName = Const.SelectDiscountPanelLabel;
			discountCtrlSelect.HideVendorList = true;
			// Zero collapses the pane that holds the selection panel, which the designer allows
			// with a Panel1MinSize of 0.
			splitContainerCtrl.SplitterDistance = 0;
			InitComboBox();
			InitEvents	();
		}
		public void		UpdateSpliterContainer	(int	pDistance)
		{
			// Adds to the current distance instead of replacing it. For example, 0 plus 71 gives
			// 71, and passing -71 afterwards collapses the pane again.
			splitContainerCtrl.SplitterDistance += pDistance;
		}
		public void		ShowRelevantControls	(bool bShow)
		{
			// Only one panel is editable at a time: true unlocks the selection panel and locks the
			// global one, and ActiveDiscount depends on this.
			discountCtrlAll.EnableControls = !bShow;
			discountCtrlSelect.EnableControls = bShow;
		}
		internal void  InitComboBox()
		{
			bComboEventHandler = false;
			discountCtrlAll.InitVendorComboBox();
			
			// Because the default entry goes first, Category returns Const.ComboDefaultVal until
			// the user picks a key.
			comboBoxCategory.Items.Add(Const.ComboDefaultVal);
			if (CategoryList != null)
			{
				foreach (string	type in CategoryList.Keys)
				{
					comboBoxCategory.Items.Add(type);
				}
			}
			comboBoxCategory.Text = Const.ComboDefaultVal;

			comboBoxGroup.Items.Add(Const.ComboDefaultVal);
			if (CustomGroupList != null)
			{
				foreach (string	type in CustomGroupList.Keys)
				{
					comboBoxGroup.Items.Add(type);
				}
			}
			comboBoxGroup.Text = Const.ComboDefaultVal;

			bComboEventHandler = true;
		}
		internal void InitEvents	()
		{
			// The Apply buttons on both panels go through ApplyDiscount, but only the global panel
			// reports filter changes, since the selection panel's vendor list is hidden.
			discountCtrlAll.EventApplyDiscount		+= new EventDiscountChanged(ApplyDiscount);
			discountCtrlAll.EventApplyFilter		+= new EventFilterChanged(ApplyFilter);
			discountCtrlSelect.EventApplyDiscount	+= new EventDiscountChanged(ApplyDiscount);
		}
		// Properies
		public SortedDictionary<string, string> CategoryList { internal get; set; }
		public SortedDictionary<string, string> VendorList
		{
			get { return discountCtrlAll.VendorList; }
			set { discountCtrlAll.VendorList = value; }
		}				
		public SortedDictionary<string, string> CustomGroupList { internal get; set; }
		public string		Category
		{
			get { return comboBoxCategory.Text; }
		}
		public string		Vendor
		{
			get { return discountCtrlAll.Vendor; }
		}
		public string		CustomGroup
		{
			get { return comboBoxGroup.Text; }
		}
		public string		ProjectScope
		{
			set { lProjectScopeVal.Text = value; }
		}
		public string		ProjectMode
		{
			set { labelModeSelection.Text = value; }
		}
		public DiscountInfo ProjectDiscounts
		{
			set 
			{
				DiscountInfo	discount	= value;
				
				// Both panels receive the same value, while the getter reads only the global
				// panel.
				discountCtrlAll.Discount	= discount;
				discountCtrlSelect.Discount	= discount;
			}
			get { return discountCtrlAll.Discount; }
		}
		public DiscountInfo ActiveDiscount
		{
			get 
			{ 
				// If the global panel is disabled, ShowRelevantControls(true) has handed editing
				// to the selection panel.
				if (discountCtrlAll.EnableControls == false)
					return discountCtrlSelect.Discount;
				else
					return discountCtrlAll.Discount; 
			}
		}
		public bool		IsGlobalCtrlEnabled 
		{ 
			get { return discountCtrlAll.EnableControls; }
		}
		// Eventhandler
		public EventApplyDiscount	EventApplyDiscount { get; set; }
		public EventApplyFilter		EventApplyFilter { get; set; }
		public void		ApplyDiscount				(object sender)
		{
			// The sender is passed on as it came, so subscribers receive the originating button or
			// combo box.
			EventApplyDiscount(sender);
		}
		public void		ApplyFilter					(object sender)
		{
			EventApplyFilter(sender);
		}
		internal void comboBoxCategory_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bComboEventHandler==true)
			{
				EventApplyFilter(sender);
			}
		}
		internal void comboBoxGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bComboEventHandler == true)
			{
				EventApplyFilter(sender);
			}
		}
	}
}
