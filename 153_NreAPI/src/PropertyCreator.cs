using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// Creator registered for property objects; it declares no members of its own.
	/// </summary>
	internal class PropertyCreator : IObjectCreator
	{
		public PropertyCreator()
		{
		}
	}
}
