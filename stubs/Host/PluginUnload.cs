// What the host does as it ends and unloads the plug-ins a verb loaded: the layout plug-in (114 SynoFen)
// keeps its layout settings (LayoutManagerConfig.Save, which writes Layout/LayoutSettings.xml beside the
// host only when the settings were read in this run), so the next run reads what the user saved.
using System;
using System.Linq;
using System.Reflection;

namespace Host
{
    internal static class PluginUnload
    {
        internal static void Run()
        {
            Assembly synoFen = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "SynoFen");
            if (synoFen != null)
                synoFen.GetType("SynoFen.LayoutManagerConfig", true).GetMethod("Save").Invoke(null, null);
        }
    }
}
