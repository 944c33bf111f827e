using System;

namespace NreAPI
{
	/// <summary>The device members the configuration converter (078) reads and writes on a sync.</summary>
	public partial class Device
	{
		public unsafe bool IsLocationValid()
		{
			NreDevice* nreDevice = this.GetNreDevice();
			bool result = nreDevice != null && NativeDevices.GetIsLocationValid(nreDevice);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>The library price of a catalogue number, read from the library itself.</summary>
		public static double GetPriceByNameForce(string catalogNumber)
		{
			return NativeDevices.GetLibraryPriceByName(catalogNumber);
		}

		/// <summary>A stand-alone service device: its quantity and its duration in months.</summary>
		public void SetStandAloneServiceDurationInMonth(int quantity, int months)
		{
			this.ForceSetQuantity(quantity);
			this.SetServiceDurationInMonth(months);
		}
	}
}
