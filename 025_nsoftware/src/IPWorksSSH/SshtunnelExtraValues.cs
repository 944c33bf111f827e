/*
 * License provider that, at run time, returns a license built from a saved key; otherwise it tries
 * to obtain and save a key and returns a license built from null. With no context it returns null.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  internal class SshtunnelExtraValues : LicenseProvider 
  {
    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
    {
      int version = 0;
      iph80b0 eval = null;
      String key;

      if (context != null)
      {
        if (context.UsageMode == LicenseUsageMode.Runtime)
        {
          key = context.GetSavedLicenseKey(type, null);
          // The cast throws InvalidCastException unless instance is an Sshtunnel; the key is also
          // copied to its RuntimeLicense.
          if (key != null) { eval = new iph80b0(iph80dj.d(key + "\0")); Sshtunnel comp = (Sshtunnel)instance; comp.RuntimeLicense = key; } 
          if (eval != null) return eval;
        }

        if (eval == null)
        {
          key = null;
          try { key = iph80dr.a(81, type, ref version); } catch(Exception) {}
          if (key != null) context.SetSavedLicenseKey(type, key);
        }

        return new iph80b0(null);
      }

      return null;
    }
  }
}
