/*
 * Contract for reading and writing string values under a subkey of a given registry root key.
 */
using Microsoft.Win32;

namespace Solbetia.Common.Utils.Interfaces
{
    public interface IRegistryHelper
    {
        string GetValue(RegistryKey rootKey, string subKeyName, string name);
        void SetValue(RegistryKey rootKey, string subKeyName, string name, string value);
    }
}
