/*
 * Declares lookups a synchronizer depends on: per-context, per-connector-type settings such as
 * system name, upload size limit and temp folder, plus checks for an external method and network
 * availability.
 */
using System.Collections.Generic;
using RenveRix.common;
using RenveRix.common.xml;

namespace SolreTo
{
    public interface ISynchronizerDependencyHelper
    {
        List<BaseXml.InvokeBeforeSyncInfo> GetInvokeBeforeSyncItems(string xmlPath);
        string GetSystemName(Context ctx, Consts.ConnectorType connectorType);
        int GetMaxUploadFileSize(Context ctx, Consts.ConnectorType connectorType);
        string GetTempFolderPath(Context ctx, Consts.ConnectorType connectorType);
        bool IsExistExternalMethod(string assemblyPath, string className, string methodName, ref string errMsg, ref Consts.ReturnCode rc);
        bool IsNetworkAvailable();
    }
}
