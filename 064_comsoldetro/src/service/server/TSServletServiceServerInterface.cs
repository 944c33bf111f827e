using com.soldetro.common;
using com.soldetro.util.option;
using com.soldetro.service;
using java.io;

namespace com.soldetro.service.server
{
	/// <summary>
	/// Gives access to the service name of a servlet-based service server.
	/// </summary>
	public interface TSServletServiceServerInterface
	{

		/// <summary>
		/// Gets the service name.
		/// </summary>
		/// <returns>the service name.</returns>
		TSServiceName getServiceName();
		/// <summary>
		/// Sets the service name.
		/// </summary>
		/// <param name="tssn">the service name.</param>
		void setServiceName(TSServiceName tssn);

	} // TSServletServiceServerInterface
}
