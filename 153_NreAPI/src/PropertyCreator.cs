using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// Creator registered for property objects: wraps a native property as a Property.
	/// </summary>
	internal class PropertyCreator : IObjectCreator
	{
		public PropertyCreator()
		{
		}

		public override unsafe object Create(void* pSorceObj)
		{
			return new Property((NXIBaseObject*)pSorceObj);
		}
	}
}
