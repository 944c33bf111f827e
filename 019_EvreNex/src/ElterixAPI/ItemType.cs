namespace ElterixAPI
{
	/// <summary>
	/// The item type of a field device (Device.GetItemType). It belongs with ElterixAPI's IDevice;
	/// only the type the suite's rule parts test for is named.
	/// </summary>
	public enum ItemType
	{
		ITEMTYPE_UNKNOWN = 0,
		ITEMTYPE_REQELEMENT_ROW
	}
}
