/*
 * Loads an ECM implementation from an assembly file at runtime and asks it to build the IECM for a
 * context. CreateECMConnector first checks that the file exists. It then looks for a creator type
 * by naming convention and, if that fails, by scanning every type for an IECMCreator
 * implementation. Each lookup passes the found type back through its ref parameter and returns
 * null on any exception. Failures are logged and give a null result rather than an exception.
 */
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.interfaces;
using JalreTix;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;

namespace SolreTo.classes.ecm
{
    [ExcludeFromCodeCoverage]
    public class ECMConnectorFactory : IECMConnectorFactory
    {
        public IECM CreateECMConnector(string ecmAssemblyPath, Context context)
        {
            if (File.Exists(ecmAssemblyPath) == false)
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning($"Could not find ECM dll {ecmAssemblyPath}");
                return null;
            }

            Type creatorType = null;

            // The scan runs only when the direct lookup returns null. Both lookups build a creator
            // just to prove it can be constructed; that object is dropped, and a new one is made
            // from creatorType below.
            if ((TryFindCreatorDirectly(ecmAssemblyPath, ref creatorType) == null && 
                SearchCreatorInAssembly(ecmAssemblyPath, ref creatorType) == null))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Failed to create ecm");
                return null;
            }

            ElterixLogger.Instance.DefaultLogger.WriteInfo($"Create ECM: {Assembly.LoadFrom(ecmAssemblyPath).FullName}");
            var creator = Activator.CreateInstance(creatorType) as IECMCreator;
            return creator.CreateECM(context);
        }

        internal object TryFindCreatorDirectly(string ecmAssemblyPath, ref Type t)
        {
            try
            {
                var assembly = Assembly.LoadFrom(ecmAssemblyPath);
                // For example, "Sample.Ecm.dll" becomes "Sample.Ecm", so the type looked up is
                // "Sample.Ecm.Creator". The replacement is case-sensitive, so a ".DLL" file keeps
                // its extension and this lookup fails.
                var ecmPathSplitted = new FileInfo(ecmAssemblyPath).Name.Replace(".dll", "");
                // GetType returns null when no such type exists; CreateInstance then throws, and
                // the catch below turns that into a null result.
                t = assembly.GetType($"{ecmPathSplitted}.Creator");
                object creator = Activator.CreateInstance(t);
                return creator;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal object SearchCreatorInAssembly(string ecmAssemblyPath, ref Type t)
        {
            try
            {
                // Find first class which implement IECMCreator
                var assembly = Assembly.LoadFrom(ecmAssemblyPath);
                var types = assembly.GetTypes();

                foreach (var type in types)
                {
                    // The interface is matched by simple name, so any interface called IECMCreator
                    // counts whatever its namespace. Abstract classes and interfaces are skipped
                    // because they cannot be instantiated, and the first match in GetTypes order
                    // wins.
                    Type creatorType = type.GetInterface("IECMCreator");
                    if (creatorType != null && !type.IsAbstract && !type.IsInterface)
                    {
                        object creator = Activator.CreateInstance(type);
                        t = type;
                        return creator;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                // This also covers failures to load the assembly's types or to construct the
                // candidate, so a broken assembly reads the same as one with no creator.
                return null;
            }

        }
    }
}
