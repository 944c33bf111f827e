/*
 * Abstracts reading one registry value as a string, located by key, path and name.
 */
using Microsoft.Win32;
namespace ZenneLia.desktop.interfaces
{
	public interface IRegistryHelper
    {
		
		#region Methods...
		string GetValueFromRegistry(RegistryKey key, string path, string name);
		#endregion Methods...
	}
}
