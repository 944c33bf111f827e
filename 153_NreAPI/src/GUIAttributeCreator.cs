using ElterixAPI;

namespace NreAPI
{
	public partial class GUIAttributeCreator
	{
		/// <summary>
		/// Wraps a native GUI attribute as a GUIAttribute.
		/// </summary>
		public override unsafe object Create(void* pSorceObj)
		{
			return new GUIAttribute((NXIBaseObject*)pSorceObj);
		}
	}
}
