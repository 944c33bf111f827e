namespace NreAPI
{
	/// <summary>
	/// The address family of a port's IP addresses: which container of the port (IPv4 or IPv6) an
	/// operation reads, and which rules an address and its prefix are checked by.
	/// </summary>
	public enum IPvType
	{
		IPV4,
		IPV6
	}
}
