/*
 * Reads the current user's Windows Internet Settings proxy values through RegistryReader.
 * RegistryReader gives an empty string for a missing key or value, so in that case IsProxyEnabled
 * is false and GetProxyServer returns empty.
 */
namespace nsoftware.core
{
    using System;

    internal class ProxySettings : ICloneable
    {
        private static String name = "";

        public static bool IsProxyEnabled()
        {
            RegistryReader reader = new RegistryReader();
            // ToString of the DWORD value 1 gives "1", so only that value counts as enabled.
            return reader.ReadCurrentUserValue("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyEnable").Equals("1");
        }

        public static string GetProxyServer()
        {
            RegistryReader reader = new RegistryReader();
            return reader.ReadCurrentUserValue("Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings", "ProxyServer");
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
