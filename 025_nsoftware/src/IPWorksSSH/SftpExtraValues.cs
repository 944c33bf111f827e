/*
 * Builds the license object for Sftp. At runtime, a key saved in the license context is wrapped in
 * an iph80b0 and copied onto the control. Otherwise, a key from iph80dr.a is saved to the context
 * for later reads, and an empty iph80b0 is returned. A design-time type editor hands value editing
 * to its base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using nsoftware.core;
namespace nsoftware.IPWorksSSH {
   internal class SftpExtraValues : LicenseProvider {
      public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
         int randomKeyIn = 0;

         iph80b0 keyManager = null;
         // Without a context there is nowhere to read or save keys, so no license is returned.
         if (null == context) return null;
         if (context.UsageMode == LicenseUsageMode.Runtime) {
            string key = context.GetSavedLicenseKey(type, null);
            if (key != null) {
               keyManager = new iph80b0(iph80dj.d(key + '\0'));
               // The saved key is also kept on the control as its RuntimeLicense.
               Sftp ctrl = (Sftp)instance;
               ctrl.RuntimeLicense = key;
            }
            if (keyManager != null) return keyManager;
         }

         if (keyManager == null) {
            string lic = null;

            try {
               // Any exception is swallowed, leaving lic null so nothing gets saved.
               lic = iph80dr.a(17, type, ref randomKeyIn);
            } catch (Exception) {
            }
            if (lic != null) context.SetSavedLicenseKey(type, lic);
         }
         // Reached at design time or when no runtime key was saved.
         return new iph80b0(null);
      }
   }

   [ComVisible(false)]
   public class AboutSftpTypeEditor : iph80cz {
      public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
         // Passes the fixed value 17 and its own arguments to the inherited a.
         return a(17, context, provider, value);
      }
   }
}
