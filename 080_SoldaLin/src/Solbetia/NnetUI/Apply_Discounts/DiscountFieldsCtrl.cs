/*
 * Groups four discount fields, a vendor combo box and an Apply button, and reads and writes them
 * as one DiscountInfo. The Apply button raises EventApplyDiscount and vendor changes raise
 * EventApplyFilter, each with the clicked or changed control as sender. VendorList must be set
 * before InitVendorComboBox runs.
 */
using Solbetia.SetDiscount;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Solbetia.NnetUI.Apply_Discounts
{
	public partial class DiscountFieldsCtrl : UserControl
	{
		/// <summary>
		/// This is false while InitVendorComboBox fills the combo box, so selecting the default
		/// entry raises no filter event.
		/// </summary>
		private bool	_bComboEventHandler;
		private bool	_bControlEnabled;
		private SortedDictionary<string, string>	_vendorList;
		// constructor
		public DiscountFieldsCtrl()
		{
			InitializeComponent();
			Init();
		}

		// methods
		internal void Init	()
		{
			// Fields start out enabled, and EnableControls keeps this flag in step with them.
			_bControlEnabled = true;
			
			discountHardwreCtrl.InstanceName = Const.HardwareDiscountLabel;
			discountSoftwareCtrl.InstanceName = Const.SoftwareDiscountLabel;
			discountServiceCtrl.InstanceName = Const.ServiceDiscountLabel;
			discountSubscriptionCtrl.InstanceName= Const.SubscribtionsDiscountLabel;
		}
		internal void InitVendorComboBox()
		{
			_bComboEventHandler = false;
			
			comboBoxVendor.Items.Add(Const.ComboDefaultVal);
			if (_vendorList != null)
			{
				foreach (string type in _vendorList.Keys)
				{
					comboBoxVendor.Items.Add(type);
				}
			}
			comboBoxVendor.Text = Const.ComboDefaultVal;
			
			_bComboEventHandler = true;
		}
		// properties
		public string InstanceName
		{
			set
			{
				labelCtrl.Text = value;
			}
			get
			{
				return labelCtrl.Text;
			}
		}
		public bool		HideVendorList
		{
			set
			{
				// Any assignment hides both the vendor combo box and its label, whatever value is
				// given.
				comboBoxVendor.Hide();
				labelVendor.Hide();
			}
		}
		public bool		EnableControls 
		{
			set 
			{
				_bControlEnabled = value;
				discountHardwreCtrl.Enabled = _bControlEnabled;
				discountServiceCtrl.Enabled = _bControlEnabled;
				discountSoftwareCtrl.Enabled = _bControlEnabled;
				discountSubscriptionCtrl.Enabled = _bControlEnabled;
				buttonApply.Enabled			= _bControlEnabled;
			}
			get { return _bControlEnabled; }
		}
		public DiscountInfo Discount
		{
			get 
			{ 
				// Builds a new DiscountInfo on each call from the four fields, with
				// IsSpecificDisocunt set to true.
				return new DiscountInfo() 
						{
							HardwareDiscount = discountHardwreCtrl.Discount,
							SoftwareDiscount = discountSoftwareCtrl.Discount,
							ServiceDiscount = discountServiceCtrl.Discount,
							SubscriptionDiscount = discountSubscriptionCtrl.Discount,
							IsSpecificDisocunt = true
						}; 
			}
			set
			{
				// Only the four amounts are copied into the fields, and the IsSpecificDisocunt of
				// the input is not read.
				DiscountInfo discount = value;
				
				discountHardwreCtrl.Discount = discount.HardwareDiscount;
				discountSoftwareCtrl.Discount = discount.SoftwareDiscount;
				discountServiceCtrl.Discount = discount.ServiceDiscount;
				discountSubscriptionCtrl.Discount = discount.SubscriptionDiscount;
			}
		}
		public SortedDictionary<string, string> VendorList
		{
			get { return _vendorList; }
			set { _vendorList = value; }
		}
		public string	Vendor
		{
			get 
			{ 
				// After InitVendorComboBox this returns Const.ComboDefaultVal until a vendor is
				// picked.
				return comboBoxVendor.Text; 
			}
			internal set 
			{
				comboBoxVendor.Text = value;
			}
		}

		// Eventhandler
		public EventDiscountChanged EventApplyDiscount { get; set; }

		public EventFilterChanged EventApplyFilter { get; set; }

		// Events
		internal void buttonApply_Click(object sender, EventArgs e)
		{
			EventApplyDiscount(sender);
		}
		internal void comboBoxVendor_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_bComboEventHandler == true)
			{
				EventApplyFilter(sender);
			}
		}

	}
}
