using static global::Module1;

namespace DxAPI
{
	/// <summary>The other half of UploadServices: the registration parameters of a kind of logon.</summary>
	public partial class UploadServices
	{
		/// <summary>
		/// The URL, web service URL, user name, password, time-out and CCO error correction the host
		/// keeps for the logon kind; false when the host has no registration for it.
		/// </summary>
		public static bool GetRegisterParameters(ref string Url, ref string WebServiceUrl, ref string Username, ref string Password, ref int nTimeout, ref bool bUseCCOErrorCorrection, LogonDataType logonDataType)
		{
			return UploadServices_GetRegisterParameters((int)logonDataType, ref Url, ref WebServiceUrl, ref Username, ref Password, ref nTimeout, ref bUseCCOErrorCorrection);
		}
	}
}
