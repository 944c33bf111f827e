namespace NreAPI
{
	/// <summary>The engine's configuration devices the configuration service (081) generates.</summary>
	public partial class Device
	{
		/// <summary>
		/// A new device of a library product (by id, catalog number or name) in the open project,
		/// placed in none of its drawings; null when the library has no such product.
		/// </summary>
		public static unsafe Device CreateConfiguration(object productIDOrName)
		{
			NreDevice* device = NativeDevices.CreateConfiguration(productIDOrName);
			return (device != null) ? new Device((NXIBase*)device) : null;
		}
	}
}
