using com.soldetro.common;
using com.soldetro.service;
using java.io;

namespace com.soldetro.service
{
	/// <summary>
	/// Interface for the service's front end.
	/// </summary>
	public interface TSService
	{
		/// <summary>
		/// Gets the text description of this service.
		/// </summary>
		string getTextDescription();

		/// <summary>
		/// Gets the input description.
		/// </summary>
		com.soldetro.util.option.TSOptionItemDescriptionManager getInputDescription();

		/// <summary>
		/// Gets the output description.
		/// </summary>
		com.soldetro.util.option.TSOptionItemDescriptionManager getOutputDescription();

		/// <summary>
		/// Runs this service class with the given input and output data.
		/// </summary>
		/// <param name="tssid">a complete set of input data of this service.</param>
		/// <param name="tssod">the output data of this service.</param>
		void run(TSServiceInputData tssid, TSServiceOutputData tssod);


		/// <summary>
		/// Runs this service remotely and returns the service output data in string format.
		/// </summary>
		/// <param name="str">the service input data in string format.</param>
		/// <returns>the service output data in string format.</returns>
		string runRemote(string str);
	} // TSService
} // com.soldetro.service
