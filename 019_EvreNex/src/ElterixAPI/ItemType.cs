namespace ElterixAPI
{
	/// <summary>
	/// The item type of a field device (Device.GetItemType, IDevice.GetItemType). It belongs with
	/// ElterixAPI's IDevice; only the types the suite's rule parts and grids test for are named. A
	/// plain text field is ITEMTYPE_UNKNOWN; BOOLEAN_TYPE is the grids' name for a checkbox field.
	/// </summary>
	public enum ItemType
	{
		ITEMTYPE_UNKNOWN = 0,
		ITEMTYPE_REQELEMENT_ROW,
		ITEM_TYPE_INDEX,
		ITEM_TYPE_MONEY,
		ITEM_TYPE_CHECKBOX,
		Aspect,
		Group5Level,
		BOOLEAN_TYPE = ITEM_TYPE_CHECKBOX,
		Software
	}
}
