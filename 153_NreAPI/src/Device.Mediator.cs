using System;

namespace NreAPI
{
	/// <summary>
	/// Device members the CCW mediator (020) and BribeTia (061) call while they synchronise a device
	/// with the configuration CCW returned: switching the device to another library product, and the
	/// price list the host uses for a vendor.
	/// </summary>
	public partial class Device
	{
		/// <summary>
		/// Makes the device an instance of the library product with that part number, keeping its
		/// place, sons and attributes. False when the library holds no such product.
		/// </summary>
		public unsafe bool UpdateLibraryDevice(string partNumber)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.UpdateLibraryDevice(nreDevice, partNumber);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The id of the price list the host prices a vendor's devices with; 0 when it has none.</summary>
		public static int GetVendorPriceListID(int vendorID)
		{
			return NativeDevices.GetVendorPriceListID(vendorID);
		}
	}
}
