using System;
using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// The host's members for Cisco products: the vendor check, the system's own choices, the
	/// children the Cisco configuration holds, attributes kept only for the session, and the
	/// configuration request the host builds for Cisco's validation web service.
	/// </summary>
	public partial class Device
	{
		public unsafe bool IsCiscoDevice()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.IsCiscoDevice(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The device was added by the configurator (system selected), not by the user.</summary>
		public unsafe bool IsSystemSelected()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.IsSystemSelected(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The physical children, hidden ones included, as the Cisco configuration holds them.</summary>
		public unsafe Collection GetPhysicalChildrenConsideringSystemRelation()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NXICollection* sons = NativeCatalog.GetPhysicalSons(nreDevice, false);
			GC.KeepAlive(this);
			return (sons != null) ? new Collection(sons, new DeviceCreator(), true) : null;
		}

		/// <summary>Sets an attribute that is not saved with the project and does not mark it changed.</summary>
		public unsafe bool SetTransientAttrValue(string attrName, string value)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.SetTransientAttrValue(nreDevice, attrName, value);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The request the host builds for Cisco's validation web service (ICTWS).</summary>
		public unsafe string GetValidationCheckRequestWS()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			string result = NativeDevices.GetValidationCheckRequest(nreDevice);
			GC.KeepAlive(this);
			return result;
		}
	}
}
