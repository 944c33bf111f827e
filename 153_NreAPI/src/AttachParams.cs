namespace NreAPI
{
	/// <summary>
	/// How AttachEx attaches a product: consolidate the quantity into an existing equal child,
	/// allow a bundle to expand, mark it as selected as a system, and match existing children by
	/// attribute values.
	/// </summary>
	public class AttachParams
	{
		public bool bConsolidateQty;

		public bool bAllowExpand;

		public bool bIsSystemSelected;

		public QtyMatchParam qtyMatchParam;

		public AttachParams()
		{
			bConsolidateQty = true;
			bAllowExpand = false;
			bIsSystemSelected = false;
			qtyMatchParam = null;
		}
	}
}
