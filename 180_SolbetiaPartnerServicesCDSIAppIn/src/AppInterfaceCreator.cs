using System.Diagnostics;
using System.Reflection;

namespace Solbetia.PartnerServices.CDS.IAppInterface
{
    /// <summary>
    /// Creates AppInterface objects from the assembly holding the app interface implementation
    /// </summary>
    public class AppInterfaceCreator
    {
        /// <summary>
        /// Creates the service agent app interface, for debugging only
        /// </summary>
        [Conditional("DEBUG")]
        public static void CreateCDSAppInterface(ref ICDSAppInterface agent)
        {
            // Because the method is marked Conditional("DEBUG"), calls to it are removed from
            // non-DEBUG builds, so agent keeps its previous value there.
            agent = CreateCDSAppInterface("Solbetia.PartnerServices.CDS.ServiceAgent.dll",
                "Solbetia.PartnerServices.CDS.ServiceAgent.ServiceAgent");
        }

        public static ICDSAppInterface CreateCDSAppInterface(string assemblyName, string typeName)
        {
            // Assembly.LoadFrom throws if the file cannot be loaded; CreateInstance returns null
            // when the type name is not found.
            dynamic obj = Assembly.LoadFrom(assemblyName).CreateInstance(typeName);
            // Returning a dynamic value converts it to ICDSAppInterface at runtime, which throws
            // if the type does not implement the interface.
            return obj;
        }
    }
}
