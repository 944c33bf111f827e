/*
 * Reads registry values as text through a lazily created singleton shared by the whole process.
 */
using Microsoft.Win32;
using ZenneLia.desktop.interfaces;
using System.Diagnostics.CodeAnalysis;

namespace ZenneLia.desktop.classes
{
   [ExcludeFromCodeCoverage]
    public class RegistryHelper : IRegistryHelper
    {  
        static RegistryHelper _me = null;
        static object _lock = new object();
        [ExcludeFromCodeCoverage]
        private RegistryHelper()
        {
        }

        [ExcludeFromCodeCoverage]
        public static IRegistryHelper Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_me == null)
                        _me = new RegistryHelper();
                    return _me;
                }

            }
        }

        [ExcludeFromCodeCoverage]
        public string GetValueFromRegistry(RegistryKey key, string path, string name)
        {
            using (RegistryKey subKey = key.OpenSubKey(path, false))
            {
                if (subKey != null)
                {
                    object value1 = subKey.GetValue(name);
                    if (value1 != null)
                        return value1.ToString();
                    else
                        return "";
                }
                return "";
            }
        }
    }
}
