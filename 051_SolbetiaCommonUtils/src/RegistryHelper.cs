/*
 * Reads and writes registry values under a named subkey of a root key the caller supplies. Reads
 * return an empty string when the root, the subkey or the value is missing, and writes create the
 * subkey when it is absent.
 */
using Microsoft.Win32;
using Solbetia.Common.Utils.Interfaces;

namespace Solbetia.Common.Utils
{
    public class RegistryHelper : IRegistryHelper
    {
        public string GetValue(RegistryKey rootKey, string subKeyName, string name)
        {
            if (rootKey == null)
                return "";
            // The subkey is opened read-only. The value is read twice and converted with ToString,
            // so a DWORD 5 comes back as "5".
            using (var subKey = rootKey.OpenSubKey(subKeyName, false))
            {
                if (subKey == null ||subKey.GetValue(name) == null)
                    return "";
                return subKey.GetValue(name).ToString();
            }      
        }

        public void SetValue(RegistryKey rootKey, string subKeyName, string name, string value)
        {
            RegistryKey subKey = null;
            try
            {
                // The finally block releases the subkey handle even when opening, creating or
                // writing throws.
                subKey = rootKey.OpenSubKey(subKeyName, true);
                if (subKey == null)
                    subKey = rootKey.CreateSubKey(subKeyName);
                subKey.SetValue(name, value);
            }
            finally
            {
                if (subKey != null)
                {
                    subKey.Close();
                    subKey.Dispose();
                }
            }
        }
    }
}
