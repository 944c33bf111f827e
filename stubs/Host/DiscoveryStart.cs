// The host opens its discovery file and hands its Cisco credentials before it calls an entry of the
// auto-discovery window (146's EADGUI.Program.Invoke), as the native host does: Host.HostDiscovery.Open,
// compiled into EADGUI.exe (stubs/Host/EADGUI), reached by name.
using System.Reflection;

namespace Host
{
    public static class DiscoveryStart
    {
        public static void For(Assembly plugin)
        {
            System.Type start = plugin.GetType("Host.HostDiscovery");
            if (start != null)
                start.GetMethod("Open").Invoke(null, null);
        }
    }
}
