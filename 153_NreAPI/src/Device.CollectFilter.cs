using ElterixAPI;

namespace NreAPI
{
	/// <summary>
	/// Which sons a device collects; cfNone keeps every direct son.
	/// </summary>
	public enum CollectFilter
	{
		cfNone
	}

	public partial class Device
	{
		/// <summary>
		/// The device's direct sons, filtered by the given filter (cfNone: all of them).
		/// </summary>
		public Collection GetSons(CollectFilter filter)
		{
			return this.GetSons(false);
		}
	}
}
