/*
 * Reads synchronizer settings from XML files and checks the local environment. The three settings
 * getters pick a CRMXml or ECMXml reader by connector type and build a fresh reader over
 * ctx.SystemXmlPath on every call, so nothing is cached between calls. IsExistExternalMethod
 * checks, in order, that an assembly file, a class inside it and a method on that class exist, and
 * reports the first failing step through its ref parameters. IsNetworkAvailable scans the
 * machine's network interfaces for an active, non-loopback link.
 */
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;

namespace SolreTo
{ 
    [ExcludeFromCodeCoverage]
    public class SynchronizerDependencyHelper : ISynchronizerDependencyHelper
    {
        public List<BaseXml.InvokeBeforeSyncInfo> GetInvokeBeforeSyncItems(string xmlPath)
        {
            return new BaseXml(xmlPath).InvokeBeforeSyncItems;
        }

        public string GetSystemName(Context ctx, ConnectorType connectorType)
        {
            // Only ConnectorType.CRM selects the CRM reader; every other connector type is read as
            // ECM settings.
            return (connectorType == ConnectorType.CRM) ? new CRMXml(ctx.SystemXmlPath).CRMName : new ECMXml(ctx.SystemXmlPath).SystemName;
        }

        public int GetMaxUploadFileSize(Context ctx, ConnectorType connectorType)
        {
            return (connectorType == ConnectorType.CRM) ? new CRMXml(ctx.SystemXmlPath).MaxUploadFileSize : new ECMXml(ctx.SystemXmlPath).MaxUploadFileSize;
        }
        
        public string GetTempFolderPath(Context ctx, ConnectorType connectorType)
        {
            return (connectorType == ConnectorType.CRM) ? new CRMXml(ctx.SystemXmlPath).TempFolderPath : new ECMXml(ctx.SystemXmlPath).TempFolderPath;
        }

        /// <summary>
        /// Returns true only when all three lookups succeed; in that case errMsg and rc are left as
        /// the caller passed them, so callers should initialise both before the call.
        /// </summary>
        public bool IsExistExternalMethod(string assemblyPath, string className, string methodName, ref string errMsg, ref ReturnCode rc)
        {
            // make sure the assembly exist
            if (!File.Exists(assemblyPath))
            {
                rc = ReturnCode.ErrorValidationAssemblyNotExist;
                errMsg = "Could not find assembly '" + assemblyPath + "'";
                return false;
            }

            // get all types in the assembly
            Assembly assembly = Assembly.LoadFrom(assemblyPath);
            // Exceptions from loading or reading the assembly, such as a type that cannot be
            // loaded, are not caught here and reach the caller.
            Type[] types = assembly.GetTypes();
            Type scriptingClass = null;

            // find the class with the wanted name
            for (var i = 0; i < types.Length; i++)
                if (types[i].FullName == className)
                {
                    scriptingClass = types[i];
                    break;
                }

            // if the call arrive here and the class object is still null, it means that the wanted class does not exist and an error should be thrown
            if (scriptingClass == null)
            {
                rc = ReturnCode.ErrorClassNotFoundInAssembly;
                errMsg = "Could not find class '" + className + "' in assembly '" + assemblyPath + "'";
                return false;
            }

            // find the method
            foreach (MethodInfo methodInfo in scriptingClass.GetMethods())
            {
                if (methodInfo.Name == methodName)
                {
                    return true;
                }
            }

            // if the call arrive here, it means that the wanted method does not exist and an error should be returned
            rc = ReturnCode.ErrorMethodNotFoundInAssembly;
            errMsg = "Could not find method '" + methodName + "' in class '" + className + "' (assembly:' " + assemblyPath + "')";
            return false;
        }

        public bool IsNetworkAvailable()
        {
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            var isNetworkAvailable = false;

            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                // An interface counts only if it is neither loopback nor tunnel and its status is
                // Up. For example, an active wireless adapter makes the result true even when a
                // wired adapter is down. This reflects local link state only, not whether any
                // remote host can be reached.
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel &&
                    networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    isNetworkAvailable = true;
                }
            }

            return isNetworkAvailable;
        }
    }
}
