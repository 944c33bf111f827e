/*
 * Checks a license against an optional expiration timestamp. The check is valid unless an
 * expiration is set and reports itself expired. When the check fails, the result carries a
 * localized message and asks for the server copy to be checked. The message is the local-expiry
 * text on a non-central server when the flag is false. Otherwise it is the central-expiry text,
 * with the expiration timestamp put into its placeholder.
 */
using System.Runtime.CompilerServices;
using com.soldetro.licensing;
using com.soldetro.licensing.util;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[Implements(new string[]
	{
		"com.soldetro.common.ILicenseChecker"
	})]
	public sealed class ExpirationRestriction : java.lang.Object, ILicenseChecker
	{
		public void SetExpiration(ITimestamped timestamped)
		{
			this.expiration = timestamped;
		}

		public ITimestamped GetExpiration()
		{
			return this.expiration;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExpirationRestriction()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseCheckResult CheckLicense(TSLicenseCheckData tslicenseCheckData, TSLicenseServer tslicenseServer, bool flag)
		{
			int num;
			if (flag)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			int num2;
			// A null expiration means the license never expires, so it passes.
			if (this.expiration != null && this.expiration.IsExpired())
			{
				num2 = 0;
			}
			else
			{
				num2 = 1;
			}
			TSLicenseCheckResult result = new TSLicenseCheckResult();
			result.setValid(num2 != 0);
			if (num2 == 0)
			{
				// A central server, or a true flag, falls through to the else branch and gets the
				// central message with the date filled in.
				if (!tslicenseServer.isCentralServer() && num == 0)
				{
					if (num == 0)
					{
						string s = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSTimeRestriction_LOCAL_LICENSE_EXPIRED_ERROR");
						result.setMessage(s);
					}
				}
				else
				{
					string s = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSTimeRestriction_CENTRAL_LICENSE_EXPIRED_ERROR");
					s = TSLicensingUtils.replace(s, "%ExpirationDatePlaceHolder%", this.expiration.GetTimestamp().ToString());
					result.setMessage(s);
				}
				// Set on every failed check, whichever message was chosen.
				result.setCheckServerCopyIfFails(true);
			}
			return result;
		}

		public long GetLicenseTime()
		{
			// The largest long value is reported, whatever expiration is set.
			return long.MaxValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// SetExpiration must be called before this, because it calls ToString on the stored
			// expiration.
			return this.expiration.ToString();
		}

		public string GetLicenseName()
		{
			return "expirationDate";
		}

		private ITimestamped expiration;

		public const string CentralExpiredErrorKey = "TSTimeRestriction_CENTRAL_LICENSE_EXPIRED_ERROR";

		public const string LocalExpiredErrorKey = "TSTimeRestriction_LOCAL_LICENSE_EXPIRED_ERROR";
	}
}
