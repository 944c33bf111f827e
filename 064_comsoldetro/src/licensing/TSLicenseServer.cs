using com.soldetro.common;

namespace com.soldetro.licensing
{
	/// <summary>
	/// Interface to identify a licensing server as a central licensing server or as a
	/// regular license server.
	/// </summary>
	public interface TSLicenseServer
	{
		/// <summary>
		/// Indication if this is a central licensing server.
		/// </summary>
		/// <returns>True if this is a central licensing server, false if a regular license server.</returns>
		bool isCentralServer();
	} // TSLicenseServer

} // com.soldetro.licensing
