/*
 * Creator that wraps each native pointer in a new Device.
 */
using ElterixAPI;

namespace NreAPI
{
	internal class DeviceCreator : IObjectCreator
	{
		public override unsafe object Create(void* pSorceObj)
		{
			return new Device((NXIBase*)pSorceObj);
		}
	}
}
