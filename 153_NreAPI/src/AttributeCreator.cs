using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// Creator registered for attribute objects: wraps a native attribute as an Attribute.
	/// </summary>
	internal class AttributeCreator : IObjectCreator
	{
		public AttributeCreator()
		{
		}

		public override unsafe object Create(void* pSorceObj)
		{
			return new Attribute((NXIBaseObject*)pSorceObj);
		}
	}
}
