using com.soldetro.common;

namespace com.soldetro.common
{
	/// <summary>
	/// Interface for checking a license with a license server.
	/// </summary>
	public interface ILicenseChecker
	{
		/// <summary>
		/// Checks a license with the license server.
		/// </summary>
		/// <param name="tslcd">Client information for the license check.</param>
		/// <param name="tsls">License server used for the check.</param>
		/// <param name="b">Additional check flag.</param>
		/// <returns>The result of the license check.</returns>
		com.soldetro.licensing.TSLicenseCheckResult CheckLicense(com.soldetro.licensing.TSLicenseCheckData tslcd, com.soldetro.licensing.TSLicenseServer tsls, bool b);

		/// <summary>
		/// Gets the license time.
		/// </summary>
		long GetLicenseTime();

		/// <summary>
		/// Gets the license name.
		/// </summary>
		string GetLicenseName();
	} // ILicenseChecker
} // com.soldetro.common
