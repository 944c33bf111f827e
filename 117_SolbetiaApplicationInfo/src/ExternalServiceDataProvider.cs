/*
 * Exposes the service catalog stored in a local SQLite file: each method asks CCWServiceProvider
 * for the file path and, if one is available, passes it with the product or service name to the
 * matching SqlLiteDbServices query. A null result means no path could be obtained.
 */
using System.Data;
using Solbetia.DX.DAL.Utils;
using Solbetia.Foundation.Configurator.EnvelopProviders;
using Solbetia.Utils.OnlineDataHelper;

namespace Solbetia.Application.Info
{
    public class ExternalServiceDataProvider : IExternalServiceDataProvider
    {
        public string GetDescription(string serviceName)
        {
            string file_path;

            // Without a path there is nothing to query, so null is returned instead of calling the
            // database layer.
            if (!CCWServiceProvider.GetFilePath(out file_path))
                return null;

            return SqlLiteDbServices.GetServiceDescription(serviceName, file_path);
        }

        public DataTable GetOptions(string productName)
        {
            string file_path;

            if (!CCWServiceProvider.GetFilePath(out file_path))
                return null;
            return SqlLiteDbServices
                .GetServiceOptions(productName, file_path);
        }

        public DataTable GetServiceLevels(string prodName)
        {
            string file_path;

            if (!CCWServiceProvider.GetFilePath(out file_path))
                return null;

            return SqlLiteDbServices
                .GetServicesLevels(prodName, file_path); ;
        }

        public DataTable GetServiceByCatalog(string prodName)
        {
            string file_path;

            if (!CCWServiceProvider.GetFilePath(out file_path))
                return null;

            // The path is passed first here, while the other queries take the name first.
            return SqlLiteDbServices
                .GetServiceByCatalog(file_path, prodName);
        }
    }
}
