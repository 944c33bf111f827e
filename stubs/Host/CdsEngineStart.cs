// The host starts the CDS engine (148) with its credentials before it makes a window of a part that runs
// over it (149's MainForm), as the native host does before it opens the CDS window: Host.HostCds.Start,
// compiled into CDSAPI.dll (stubs/Host/CDSAPI), reached by name.
using System.Linq;
using System.Reflection;

namespace Host
{
    public static class CdsEngineStart
    {
        public static void For(Assembly plugin)
        {
            AssemblyName cds = plugin.GetName().Name == "CDSAPI" ? plugin.GetName() : plugin.GetReferencedAssemblies().FirstOrDefault(a => a.Name == "CDSAPI");
            if (cds != null)
                Assembly.Load(cds).GetType("Host.HostCds", true).GetMethod("Start").Invoke(null, null);
        }
    }
}
