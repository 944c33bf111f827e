using com.soldetro.common;

namespace com.soldetro.licensing.client
{
	/// <summary>
	/// Receives licensing error messages, either as one string or as two strings.
	/// </summary>
	public interface TSLicensingErrorHandler
	{
		/// <summary>
		/// Notifies that a licensing error occurred.
		/// </summary>
		void licensingErrorOccurred(string str1, string str2);

		/// <summary>
		/// Notifies that a licensing error occurred.
		/// </summary>
		void licensingErrorOccurred(string str);
	} // TSLicensingErrorHandler

} // com.soldetro.licensing.client
