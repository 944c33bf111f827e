/*
 * Loads an adapter assembly from a file path and turns it into an ICRM. It first looks for a type
 * named after the file plus ".Creator", then falls back to scanning the assembly's types for one
 * that implements ICRMCreator. Whichever search succeeds fills the ref type; the factory then
 * instantiates that type, casts it to ICRMCreator and passes the system XML path to CreateCRM. A
 * missing file or two failed searches are logged and give null instead of an exception.
 */
using SolreTo.interfaces.crm;
using RenveRix.common.interfaces;
using JalreTix;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;

namespace SolreTo.classes.crm
{
    [ExcludeFromCodeCoverage]
    class CRMConnectorFactory : ICRMConnectorFactory
    {
        public ICRM CreateCRMConnector(string crmAssemblyPath, string systemXmlPath)
        {
            if (!File.Exists(crmAssemblyPath))
            {

                ElterixLogger.Instance.DefaultLogger.WriteWarning("Could not find CRM dll " + crmAssemblyPath);
                return null;
            }

            Type creatorType = null;

            // The scan runs only when the direct lookup returns null, because && short-circuits;
            // both searches report success by returning the created object.
            if (TryFindCreatorDirectly(crmAssemblyPath, ref creatorType) == null &&
                SearchCreatorInAssembly(crmAssemblyPath, ref creatorType) == null)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Failed to create crm");
                return null;
            }

            //enable to see the adapter name, as we see in the installer
            ElterixLogger.Instance.DefaultLogger.WriteInfo("Create CRM: " + Assembly.LoadFrom(crmAssemblyPath).FullName);

            return (Activator.CreateInstance(creatorType) as ICRMCreator).CreateCRM(systemXmlPath);
        }


        internal object TryFindCreatorDirectly(string crmAssemblyPath, ref Type t)
        {
            try
            {
               
                Assembly adapterAssembly = Assembly.LoadFrom(crmAssemblyPath);

                FileInfo assemblyFile = new FileInfo(crmAssemblyPath);
                // For "Adapter.dll" the class name becomes "Adapter", so the type requested is
                // "Adapter.Creator".
                string className = assemblyFile.Name.Replace(".dll", "");

                t = adapterAssembly.GetType(className + ".Creator");
                // When GetType finds nothing, t is null and CreateInstance throws; the catch then
                // returns null, which sends the caller to the fallback scan.
                return Activator.CreateInstance(t);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        internal object SearchCreatorInAssembly(string crmAssemblyPath, ref Type t)
        {
            try
            {

                
                foreach (Type classType in Assembly.LoadFrom(crmAssemblyPath).GetTypes())
                {
                    // The match is by interface name only, and the first matching type in GetTypes
                    // order wins.
                    if (classType.GetInterface("ICRMCreator") != null)
                    {
                        object creatorObj = Activator.CreateInstance(classType);
                        t = classType;
                        return creatorObj;
                    }
                }
                return null;
            }
            catch (Exception ex) // this can be in cases the crmWrapper does not have an ICreatorCRM interface
            {
                // Means that we failed loading the CRM Wrapper
                return null;
            }
        }
    }

}
