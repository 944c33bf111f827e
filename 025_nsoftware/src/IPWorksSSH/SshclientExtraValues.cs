/*
 * With no context, GetLicense returns null. At runtime, a saved key yields a license and is copied
 * to the Sshclient's RuntimeLicense; otherwise a key fetched under code 92 is saved, and a license
 * built from null is returned.
 */
using System;
using System.ComponentModel;
using nsoftware.core;
using nsoftware.core.j2cs;


namespace nsoftware.IPWorksSSH {
	internal class SshclientExtraValues : LicenseProvider {
		public override License GetLicense(LicenseContext context, Type type, Object instance, bool allowExceptions) {
			int outlen = 0;
			iph80b0 lic = null;
			string tempValue;
			
			if (context == null) {
				return null;
			}
	
			if (context.UsageMode == LicenseUsageMode.Runtime) {
				tempValue = context.GetSavedLicenseKey(type, null);
			  if (tempValue != null) {
					lic = new iph80b0(iph80dj.d(tempValue+"\0"));
					Sshclient parent = (Sshclient)instance;
					parent.RuntimeLicense = tempValue;	
				}
				if (lic != null) {
					return lic;
				}
			}
				
			if (lic == null) {
				tempValue = null;
				// Any exception from the lookup is swallowed, which leaves tempValue null, so
				// nothing is saved.
				try {
				  tempValue = iph80dr.a(92, type, ref outlen);
				} catch (Exception) {
				}
				if (tempValue != null) {
					context.SetSavedLicenseKey(type, tempValue);
				}
			}
						
			return new iph80b0(null);
		}
	}
}
