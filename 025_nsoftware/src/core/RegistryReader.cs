/*
 * Reads a registry value under HKEY_CURRENT_USER as a string, turning every failure into an empty
 * string.
 */
namespace nsoftware.core
{
    using System;
    using Microsoft.Win32;

    internal class RegistryReader
    {
        public string ReadCurrentUserValue(string path, string name)
        {
            return this.ReadValue(Registry.CurrentUser, path, name);
        }

        private string ReadValue(RegistryKey root, string path, string name)
        {
            RegistryKey key = root.OpenSubKey(path);
            // OpenSubKey returns null for a missing path, which yields an empty string here.
            if (key == null)
            {
                return string.Empty;
            }
            string result;
            try
            {
                // A missing value makes GetValue return null and ToString throw. The catch turns
                // that, and any other error, into an empty string.
                result = key.GetValue(name).ToString();
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }
    }
}
