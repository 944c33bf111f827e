/*
 * Passes every license check except on a local server that can still reach the central server,
 * where the check fails with the stored message. A central server always passes.
 */
using com.soldetro.licensing;
using com.soldetro.licensing.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[Implements(new string[] { "com.soldetro.common.ILicenseChecker" })]
	public sealed class InvalidCentralRestriction : ILicenseChecker
	{
		private System.String message;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InvalidCentralRestriction(System.String str)
		{
			message = str;
		}

		public System.String GetMessage()
		{
			return message;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseCheckResult CheckLicense(TSLicenseCheckData tslcd, TSLicenseServer tsls, bool b)
		{
			TSLicenseCheckResult tSLicenseCheckResult = new TSLicenseCheckResult();
			// The result starts out valid, so only the reachable-central case below turns it into
			// a failure.
			tSLicenseCheckResult.setValid(true);
			if (!tsls.isCentralServer())
			{
				TSLocalLicenseServer tSLocalLicenseServer = (TSLocalLicenseServer)tsls;
				if (tSLocalLicenseServer.isCentralServerReachable())
				{
					tSLicenseCheckResult.setValid(false);
					tSLicenseCheckResult.setMessage(message);
				}
			}
			return tSLicenseCheckResult;
		}

		public long GetLicenseTime()
		{
			// Widens int.MaxValue to long, so the reported time is smaller than the long maximum
			// used by the host checkers.
			return int.MaxValue;
		}

		public void SetMessage(System.String str)
		{
			message = str;
		}

		public override System.String ToString()
		{
			return "Invalid";
		}

		public System.String GetLicenseName()
		{
			return "invalidCentralRestriction";
		}
	}
}
