using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// Creator registered for attribute objects; it declares no members of its own.
	/// </summary>
	internal class AttributeCreator : IObjectCreator
	{
		public AttributeCreator()
		{
		}
	}
}
