/*
 * Decides whether a wrapped license allows a requested use by running the license's restrictions
 * in list order against the caller's check data and server. The first restriction that reports an
 * invalid result ends the check, and that result is returned unchanged. If every restriction
 * passes, the last result is marked valid and returned. A null or invalid license yields a fresh
 * result that stays invalid.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.common;
using com.soldetro.licensing.client;
using java.lang;
using java.util;


namespace com.soldetro.licensing
{
	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class TSLicenseCheck : global::java.lang.Object
	{
		private global::com.soldetro.licensing.TSLicense checkedLicense;

		public global::com.soldetro.licensing.TSLicense getLicense()
		{
			return checkedLicense;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseCheck(global::com.soldetro.licensing.TSLicense tsl)
		{
			checkedLicense = tsl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public global::com.soldetro.licensing.TSLicenseCheckResult isAvailable(global::com.soldetro.licensing.TSLicenseCheckData tslcd, global::com.soldetro.licensing.TSLicenseServer tsls)
		{
			if (global::com.soldetro.licensing.TSLicenseManager.debugMode)
			{
				global::java.lang.System.err.println("TSLicenseCheck::isAvailable: feature=" + tslcd.getFeature() + ", user=" + tslcd.getUser() + ", instance=" + tslcd.getInstance());
			}
			global::com.soldetro.licensing.TSLicenseCheckResult tSLicenseCheckResult = new global::com.soldetro.licensing.TSLicenseCheckResult();
			// Starts invalid so that a null or invalid license skips the restrictions and is
			// reported as not available.
			tSLicenseCheckResult.setValid(false);
			global::com.soldetro.licensing.TSLicense license = getLicense();
			if (license != null && license.isValid())
			{
				global::java.util.List restrictions = license.getRestrictions();
				global::java.util.Iterator iterator = restrictions.iterator();
				while (iterator.hasNext())
				{
					ILicenseChecker restriction = (ILicenseChecker)iterator.next();
					// Each restriction is told whether the license is a server copy; the result is
					// replaced rather than merged, so only the latest restriction's result
					// survives.
					tSLicenseCheckResult = restriction.CheckLicense(tslcd, tsls, license.isServerCopy());
					if (!tSLicenseCheckResult.isValid())
					{
						return tSLicenseCheckResult;
					}
				}
				// Reached only when every restriction passed, including an empty list; then the
				// last restriction's result, or the fresh one, is marked valid.
				tSLicenseCheckResult.setValid(true);
			}
			return tSLicenseCheckResult;
		}
	}
}
