/*
 * Each instance member fetches the native device pointer and calls NativeDevices only when that
 * pointer is non-null. It ends with GC.KeepAlive(this), so the wrapper is not collected before the
 * native call returns.
 */
using System;

namespace NreAPI
{
	/// <summary>The device members the advisors use: prices by catalogue number, the external key, drawings, the host's windows.</summary>
	public partial class Device
	{
		/// <summary>
		/// Static, so no device instance is needed; the catalogue number alone is passed to the
		/// library lookup.
		/// </summary>
		public static double GetPriceByName(string catalogNumber)
		{
			return NativeDevices.GetLibraryPriceByName(catalogNumber);
		}

		public unsafe string ExternalKey
		{
			get
			{
				NreDevice* nreDevice = this.GetNreDevice();
				string result = nreDevice == null ? string.Empty : NativeDevices.GetExternalKey(nreDevice);
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe bool SetNewDrawing(string drawingFullPath)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			// The && short-circuits, so without a native device no drawing is set and the result
			// is false.
			bool result = nreDevice != null && NativeDevices.SetNewDrawing(nreDevice, drawingFullPath);
			GC.KeepAlive(this);
			return result;
		}

		public unsafe void OpenProperties(IntPtr owner)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null) NativeDevices.OpenDeviceWindow(nreDevice, "Properties", owner);
			GC.KeepAlive(this);
		}

		public unsafe void OpenConfigurator(IntPtr owner)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice != null) NativeDevices.OpenDeviceWindow(nreDevice, "Configurator", owner);
			GC.KeepAlive(this);
		}
	}
}
