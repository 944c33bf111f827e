namespace BeldeTia
{
	/// <summary>
	/// Reflects information about price list.
	/// </summary>
	public class PriceListInfo
	{
		/// <summary>
		/// Id of registered price list.
		/// </summary>
		public int PLID { get; set; }
		/// <summary>
		/// Attributes of a registered price list as returned by the service.
		/// </summary>
		public string ShortDescription { get; set; }
		public string Description { get; set; }
 		public string Currency { get; set; }
		public string Name { get; set; }
		public bool IsDefault { get; set; }
	}

}
