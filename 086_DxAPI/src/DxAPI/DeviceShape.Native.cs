using System;
using System.Collections.Generic;

namespace DxAPI
{
	/// <summary>The other half of DeviceShape: the project device the shape shows.</summary>
	public partial class DeviceShape
	{
		/// <summary>The device placed as this shape, or null when it no longer exists.</summary>
		public unsafe NreAPI.Device GetDevice()
		{
			GInst* source = GetSource(null);
			if (source == null)
			{
				return null;
			}
			int index = Module1.GInst_GetDeviceIndex(source);
			GC.KeepAlive(this);
			return index > 0 ? NreAPI.Device.GetDevice(index) : null;
		}

		/// <summary>
		/// Brings the devices' prices up to date from the vendor's online price list before they are
		/// read; the host holds no online price list here, so the prices stay as the library gives them.
		/// </summary>
		protected static void PopulateOnlineCiscoPrices(List<NreAPI.Device> devices)
		{
		}
	}
}
