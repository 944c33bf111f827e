/*
 * Contract for reading and overwriting appSettings values in an executable's config file.
 */
namespace Solbetia.Common.Utils.Interfaces
{
    public interface IAppConfigFileHelper
    {
        string GetValueFromAppConfig(string assemblyPath, string keyName);
        void UpdateValueInAppConfig(string assemblyPath, string keyName, string value);

    }
}
