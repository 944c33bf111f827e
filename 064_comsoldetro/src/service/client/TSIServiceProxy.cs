using com.soldetro.common;
using com.soldetro.util.option;
using com.soldetro.service;
using com.soldetro.service.client;

namespace com.soldetro.service.client
{
	/// <summary>
	/// Client-side view of a service. run fills the output data from a complete set of input data,
	/// and reports failures through TSServiceException.
	/// </summary>
	public interface TSIServiceProxy
	{
		/// <summary>
		/// Gets the text description of this service.
		/// </summary>
		string getTextDescription();

		/// <summary>
		/// Gets the input description.
		/// </summary>
		TSOptionItemDescriptionManager getInputDescription();

		/// <summary>
		/// Gets the output description.
		/// </summary>
		TSOptionItemDescriptionManager getOutputDescription();

		/// <summary>
		/// Runs the service with the given input and output data.
		/// </summary>
		/// <param name="p0">a complete set of input data of this service.</param>
		/// <param name="p1">the service output.</param>
		/// <exception cref="TSServiceException">for any problems encountered when executing the service.</exception>
		void run(TSServiceInputData p0, TSServiceOutputData p1);
	} // TSIServiceProxy
} // com.soldetro.service.client
