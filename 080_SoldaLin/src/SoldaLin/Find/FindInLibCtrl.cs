using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenviNo;
using MitaVel;
using NNetDX.QueryBuilder;
using NNetQueryBuilder = MitaVel.ElmeTecQueryBuilder;

namespace SoldaLin.Find
{
	public partial class FindInLibCtrl : UserControl
	{
		/// <summary>
		/// The "(All Vendors)" entry always sits at index 0 of the checkable items.
		/// </summary>
		private const int ALL_VENDORS_IDX = 0;
		private bool m_bLock;

		public FindInLibCtrl()
		{
			this.InitializeComponent();
			this.RefreshVendors();
		}

	    public void HideControls()
	    {
	        this.multiSelectCombo1?.HidePanel();
	    }

		/// <summary>
		/// Rebuilds the vendor list with "(All Vendors)" first and every vendor checked.
		/// </summary>
		public void RefreshVendors()
		{
			var queryManager = QueryManager.Instance;
			if (queryManager == null && multiSelectCombo1 != null)
				return;

			Dictionary<int, string> vendorsDic = ((NNetQueryBuilder)queryManager).GetVendors();

			// Clear the checkable items collection
			this.multiSelectCombo1.CheckableItems.Clear();
			// Add All Vendors
			this.multiSelectCombo1.CheckableItems.Add(new VendorsCheckedListBoxItem("(All Vendors)", true, ALL_VENDORS_IDX));

			// Add the vendors
			if (vendorsDic != null)
			{
				//  fill the list of vendors
				foreach (var item in vendorsDic)
					this.multiSelectCombo1.CheckableItems.Add(new VendorsCheckedListBoxItem(item.Value, true, item.Key));
			}
		}

		/// <param name="checkedVendorIds">List of vendor's IDs</param>
		public void SetCheckedVendors(List<string> checkedVendorIds)
		{
			// A null or empty list leaves every vendor checked, matching the GetVendors convention
			// that empty means all.
			if (checkedVendorIds == null || checkedVendorIds.Count == 0)
				return;

			// Unchecks every item whose ID is not in the list. This includes "(All Vendors)" (ID
			// 0) unless "0" is listed.
			foreach (var items in this.multiSelectCombo1.CheckableItems.Where(items => !checkedVendorIds.Contains(((VendorsCheckedListBoxItem)items).ID.ToString())))
			{
				items.Checked = false;
			}
		}

		/// <param name="uncheckedVendorIds">List of vendor's IDs</param>
		public void SetUncheckedVendors(List<string> uncheckedVendorIds)
		{
			foreach (var items in this.multiSelectCombo1.CheckableItems.Where(items => uncheckedVendorIds.Contains(((VendorsCheckedListBoxItem)items).ID.ToString())))
			{
				items.Checked = false;
			}
		}

		/// <summary>
		/// Empty List = All Vendors were checked, List is not empty = only the vendors in the list up
		/// </summary>
		/// <returns>List of vendor's IDs</returns>
		public List<string> GetVendors()
		{
			List<ElterixCheckedListboxItem> list = this.multiSelectCombo1.CheckableItems;

			var queryChkItems = list.Where(items => items.Checked);

			//If all the vendors were checked, return empty list
			if (list.Count == queryChkItems.Count())
				return new List<string>();

			// add ids of checked vendors
			return queryChkItems.Cast<VendorsCheckedListBoxItem>().Select(item => item.ID.ToString()).ToList();
		}

		/// <summary>
		/// Empty List = All Vendors were checked, List is not empty = vendors were unchecked
		/// </summary>
		/// <returns>List of vendor's IDs</returns>
		public List<string> GetUncheckedVendorIDs()
		{
			var queryChkItems = this.multiSelectCombo1.CheckableItems.Where(items => !items.Checked);

			if (!queryChkItems.Any())
				return new List<string>();

			// add ids of unchecked vendors
			return queryChkItems.Cast<VendorsCheckedListBoxItem>().Select(item => item.ID.ToString()).ToList();
		}

		private void CheckBoxCheckedChanged(object sender, EventArgs e)
		{
			if (null != this.CheckStateChanged)
				this.CheckStateChanged(this, new EventArgs());
		}

		public event FindInLibCheckStateChangedEventHandler CheckStateChanged;

		/// <summary>
		/// Toggling "(All Vendors)" sets every item to its state. Unchecking any single vendor
		/// clears "(All Vendors)". The lock keeps the cascaded check events from running this
		/// handler again.
		/// </summary>
		private void ComboBoxCheckedChanged(object sender, int itemIdx, CheckState newState)
		{
			if (!this.m_bLock)
			{
				// Checking the last unchecked vendor does not re-check "(All Vendors)".
				this.m_bLock = true;      // prevents reentrance
				if (itemIdx == ALL_VENDORS_IDX)
				{
					Cursor.Current = Cursors.WaitCursor;
					this.multiSelectCombo1.CheckAll((newState == CheckState.Checked));
					Cursor.Current = Cursors.Default;
				}
				else
				{
					if (itemIdx != ALL_VENDORS_IDX && newState == CheckState.Unchecked &&
						this.multiSelectCombo1.GetItemChecked(ALL_VENDORS_IDX))
					{
						this.multiSelectCombo1.SetItemChecked(ALL_VENDORS_IDX, false);
					}
				}

				this.m_bLock = false;
			}
		}
	}
}
