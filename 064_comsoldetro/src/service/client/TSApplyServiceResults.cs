using com.soldetro.common;
using com.soldetro.service.client;

namespace com.soldetro.service.client
{
	/// <summary>
	/// Interface for applying service results.
	/// </summary>
	/// <seealso cref="TSIServiceProxy"/>
	public interface TSApplyServiceResults
	{
		/// <summary>
		/// Applies the results of a service with the given input data.
		/// </summary>
		/// <param name="tssid">the service input.</param>
		/// <param name="tssod">the service output.</param>
		void apply(TSServiceInputData tssid, TSServiceOutputData tssod);
	} // TSApplyServiceResults
} // com.soldetro.service.client
