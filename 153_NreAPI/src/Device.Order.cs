using System;

namespace NreAPI
{
	/// <summary>
	/// Kind of CCW document a device was uploaded in; the values are the host's own
	/// (NreOrderInfoHelper::NreOrderInfoType).
	/// </summary>
	public enum OrderInfoType
	{
		NONE = -1,
		ORDER = 1,
		ESTIMATE = 2,
		QUOTE = 3
	}

	/// <summary>The CCW order, estimate or quote a device was last uploaded in.</summary>
	public partial class Device
	{
		public unsafe bool SetOrderVal(OrderInfoType type, string configSetId, string accessKey)
		{
			NreDevice* nreDevice = this.GetNreDevice();
			if (nreDevice == null)
			{
				return false;
			}
			bool result = NativeDevices.SetOrderVal(nreDevice, (int)type, configSetId, accessKey);
			GC.KeepAlive(this);
			return result;
		}
	}
}
