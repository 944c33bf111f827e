using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NreAPI
{
	/// <summary>
	/// The members DxAPI and the other parts call on a device for its name, vendor, LAN ports and the
	/// service levels applied to it (kept in its "Services" attributes).
	/// </summary>
	public partial class Device
	{
		private const string ServicesGroup = "Services";
		private const string HwLevel = "Hardware service level";
		private const string SwLevel = "Software service level";
		private const string HwPeriod = "Hardware service period";
		private const string SwPeriod = "Software service period";

		private static string ServiceText(Device device, string attrName)
		{
		NreAPI.Attribute attr = device.GetAttribute(attrName);
		return attr == null ? string.Empty : Convert.ToString(attr.SafeValue, CultureInfo.InvariantCulture);
		}

		private static bool IsServiceSet(string level)
		{
		return !string.IsNullOrEmpty(level) && level != "None";
		}

		/// <summary>The device's own name (its Name property).</summary>
		public string DeviceName
		{
			get { return Convert.ToString(this.GetPropertyValue("Name"), CultureInfo.InvariantCulture); }
			set { this.SetAttributeValue(string.Empty, "Name", value); }
		}

		/// <summary>The library id of the device's vendor (its VendorID property); 0 when the library gives none.</summary>
		public int VendorID
		{
			get
			{
				object value = this.GetPropertyValue("VendorID");
				return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// The number of the device's ports of a standard family (the host's ports are all Ethernet,
		/// of the "LAN" family), with those of its components when bRecursive is set.
		/// </summary>
		public unsafe int GetNumOfPortsbyStandardFamily(string family, bool bRecursive)
		{
			Host.HostDevice host = Host.NativeHeap.Get<Host.HostDevice>(this.GetActualObject());
			int count = host != null && string.Equals(family, "LAN", StringComparison.OrdinalIgnoreCase) ? host.Ports.Count : 0;
			if (bRecursive)
			{
				foreach (object son in this.GetSons(true))
				{
					count += ((Device)son).GetNumOfPortsbyStandardFamily(family, false);
				}
			}
			return count;
		}

		/// <summary>Applies the hardware and software levels and lengths ("None" leaves one as it is), and to the components when asked.</summary>
		public void ApplyServiceLevel(ServiceLevelInfo levelInfo)
		{
			if (IsServiceSet(levelInfo.HwServiceLevel))
			{
				this.SetAttributeValue(ServicesGroup, HwLevel, levelInfo.HwServiceLevel);
				this.SetAttributeValue(ServicesGroup, HwPeriod, levelInfo.ServiceLength ?? string.Empty);
			}
			if (IsServiceSet(levelInfo.SwServiceLevel))
			{
				this.SetAttributeValue(ServicesGroup, SwLevel, levelInfo.SwServiceLevel);
				this.SetAttributeValue(ServicesGroup, SwPeriod, levelInfo.SwServiceLength ?? string.Empty);
			}
			if (levelInfo.ApplyForChildren)
			{
				foreach (object son in this.GetSons(false))
				{
					((Device)son).ApplyServiceLevel(levelInfo);
				}
			}
		}

		/// <summary>Whether a service is attached; bHardware tells whether it is a hardware one.</summary>
		public bool HasAttachedService(ref bool bHardware)
		{
			bool hw = IsServiceSet(ServiceText(this, HwLevel));
			bool sw = IsServiceSet(ServiceText(this, SwLevel));
			bHardware = hw;
			return hw || sw;
		}

		/// <summary>The descriptions of the service levels the device can take: every level of the list.</summary>
		public void GetServicesForDevice(List<ServiceLevel> fullList, List<string> services)
		{
			if (fullList != null)
			{
				services.AddRange(fullList.Select(l => l.Description));
			}
		}

		/// <summary>Whether the device (a product of the library) can take any of the levels.</summary>
		public bool IsHierarchySupportsAnyService(List<ServiceLevel> fullList)
		{
			return fullList != null && fullList.Count > 0 && !string.IsNullOrEmpty(this.CatalogNum);
		}

		/// <summary>Whether an advisor applied the device's services ("Services applied by advisor" is "Yes").</summary>
		public bool HasServicesAppliedByAdvisor()
		{
			return ServiceText(this, "Services applied by advisor") == "Yes";
		}

		/// <summary>Whether the device is a UCS device configured outside ("UCS External" is "Yes").</summary>
		public bool IsUCSExternal()
		{
			return ServiceText(this, "UCS External") == "Yes";
		}
	}
}
