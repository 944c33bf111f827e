using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// The host's device members the CCW mediator reads and writes while it validates, uploads and
	/// synchronises Cisco configurations: what is uploaded for a device, its prices and discounts,
	/// service dates and levels, the attributes kept over a sync, and product relations.
	/// </summary>
	public partial class Device
	{
		private const string DiscountAttr = "Discount";
		private const string ServiceStartAttr = "Service Start Date";
		private const string ServiceEndAttr = "Service End Date";
		private const string ServiceDurationAttr = "Service Duration Months";
		private const string DateFormat = "yyyy-MM-dd";

		private string AttrText(string name)
		{
			Attribute attr = this.GetAttribute(name);
			return attr == null ? string.Empty : Convert.ToString(attr.SafeValue, CultureInfo.InvariantCulture);
		}

		private static double ToDouble(string text)
		{
			double val;
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : 0.0;
		}

		public string Category
		{
			get { return this.AttrText("Category"); }
		}

		/// <summary>The unit price the device library gives the device.</summary>
		public unsafe object Price
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				double result = nreDevice == null ? 0.0 : NativeDevices.GetLibraryPrice(nreDevice);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>The discount percentage set on this instance.</summary>
		public object Discount
		{
			get { return ToDouble(this.AttrText(DiscountAttr)); }
		}

		/// <summary>The discount percentage kept for the session only.</summary>
		public object TransientDiscount
		{
			get { return ToDouble(this.AttrText(DiscountAttr + "Tr")); }
		}

		public void SetInstanceSpecificDiscount(double percent)
		{
			this.SetAttributeValue(string.Empty, DiscountAttr, percent.ToString(CultureInfo.InvariantCulture));
			this.SetTransientAttrValue(DiscountAttr + "Tr", percent.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>The part number sent to Cisco for the device: its catalog number, else its name.</summary>
		public string NameForUpload
		{
			get
			{
				string catalogNum = this.CatalogNum;
				return string.IsNullOrEmpty(catalogNum) ? this.Name : catalogNum;
			}
		}

		/// <summary>A spare is marked by its Spare attribute or by a part number ending in '='.</summary>
		public bool IsSpare
		{
			get { return this.AttrText("Spare") == "YES" || this.NameForUpload.EndsWith("=", StringComparison.Ordinal); }
		}

		/// <summary>The spare part number ('=' appended) uploaded for a spare; null for other devices.</summary>
		public string SparePartForUpload
		{
			get
			{
				if (!this.IsSpare)
				{
					return null;
				}
				string name = this.NameForUpload;
				return name.EndsWith("=", StringComparison.Ordinal) ? name : name + "=";
			}
		}

		/// <summary>A Cisco product whose library platform type is a bundle.</summary>
		public bool IsCiscoBundle
		{
			get
			{
				return this.IsCiscoDevice() &&
					string.Equals(Convert.ToString(this.GetPropertyValue("PlatformType"), CultureInfo.InvariantCulture), "BUNDLE", StringComparison.OrdinalIgnoreCase);
			}
		}

		public bool IsIncluded()
		{
			return CCWHelper.IsIncluded(this);
		}

		/// <summary>The service level code: the hardware level, else the software one.</summary>
		public string ServiceLevelCode
		{
			get
			{
				string hw = this.AttrText("Services/Hardware service level");
				return !string.IsNullOrEmpty(hw) ? hw : this.AttrText("Services/Software service level");
			}
		}

		public void SetServiceDurationInMonth(int months)
		{
			this.SetAttributeValue(string.Empty, ServiceDurationAttr, months.ToString(CultureInfo.InvariantCulture));
		}

		public void GetStartAndEndDate(ref DateTime? startDate, ref DateTime? endDate)
		{
			DateTime val;
			startDate = DateTime.TryParseExact(this.AttrText(ServiceStartAttr), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out val) ? val : null;
			endDate = DateTime.TryParseExact(this.AttrText(ServiceEndAttr), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out val) ? val : null;
		}

		public void SetStartAndEndDate(DateTime? startDate, DateTime? endDate)
		{
			this.SetAttributeValue(string.Empty, ServiceStartAttr, startDate.HasValue ? startDate.Value.ToString(DateFormat, CultureInfo.InvariantCulture) : string.Empty);
			this.SetAttributeValue(string.Empty, ServiceEndAttr, endDate.HasValue ? endDate.Value.ToString(DateFormat, CultureInfo.InvariantCulture) : string.Empty);
		}

		/// <summary>Suspends (true) or resumes the host's service logic while children are attached.</summary>
		public void AvoidSetServiceLogic(bool flag)
		{
			this.SetTransientAttrValue(".AvoidSetServiceLogic", flag ? "1" : "0");
		}

		public string GetInstanceNameForBOM()
		{
			return this.Name;
		}

		public unsafe string GetProjectName()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			string result = nreDevice == null ? null : NativeDevices.GetProjectName(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The devices related to this one as parts of the same system.</summary>
		public Collection GetSystemRelatedDevices()
		{
			return this.RelatedDevices("System");
		}

		public unsafe bool SetAttributeValueEx(NreAttributeType type, string groupName, string attrName, object value)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.SetAttributeValueEx(nreDevice, (int)type, groupName, attrName, Convert.ToString(value, CultureInfo.InvariantCulture));
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Removes an attribute, or all attributes of a group of that name.</summary>
		public unsafe bool RemoveAttribute(string name)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.RemoveAttribute(nreDevice, name);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The user's attributes, by name, to set again on a device that replaces this one in a CCW sync.</summary>
		public unsafe Dictionary<string, string> GetAttributesToRestoreInCCWSync()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			Dictionary<string, string> result = nreDevice == null ? null : NativeDevices.GetAttributesToRestoreInCCWSync(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void SetIsSystemSelected(bool flag)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null)
			{
				NativeDevices.SetIsSystemSelected(nreDevice, flag);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Whether the child part is configured inside the parent part (offered in one of its option classes).</summary>
		public static bool IsPhysicalChild(string parentPartNumber, string childPartNumber)
		{
			return NativeDevices.IsPhysicalChild(parentPartNumber, childPartNumber);
		}

		/// <summary>Gives each device without CCW locations of its own the engine's (the project's) location set.</summary>
		public static void LoadLocations(IEnumerable<Device> devices)
		{
			Variable engineVariable = Device.EngineVariable;
			object projectSet = engineVariable == null ? null : engineVariable[".CCWLocationSet"];
			if (devices == null || projectSet == null)
			{
				return;
			}
			foreach (Device dev in devices.Where(d => d != null))
			{
				Variable variable = dev.Variable;
				if (variable != null && variable[".CCWLocationSet"] == null)
				{
					variable[".CCWLocationSet"] = projectSet;
				}
			}
		}
	}
}
