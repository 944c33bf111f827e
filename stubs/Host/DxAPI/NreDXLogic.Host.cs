// Stands in for the host's side of its DX logic (NreDXLogic) that the CCW services window works
// through: the devices selected in the views of the logic's project, and the logic's managed context
// that the host hands the windows it opens. The stand-in has no view to select in: a device is
// selected when the project file marks it, <Device Name=".." Selected="true">. Compiled into DxAPI.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Host;

internal static unsafe partial class Module1
{
    /// <summary>The indexes of the selected devices of the logic's project, in the file's order.</summary>
    internal static List<int> NreDXLogic_GetSelectedDevices(NreDXLogic* logic)
    {
        NreLogicAPI.HostDXLogic l = NativeHeap.Get<NreLogicAPI.HostDXLogic>(logic);
        HostProject project = l == null ? null : l.Project;
        if (project == null || string.IsNullOrEmpty(project.FilePath) || !File.Exists(project.FilePath))
            return new List<int>();
        return XDocument.Load(project.FilePath).Descendants("Device")
            .Where(x => (bool?)x.Attribute("Selected") == true)
            .Select(x => project.FindDevice((string)x.Attribute("Name")))
            .Where(d => d != null).Select(d => d.Index).ToList();
    }
}

namespace Host
{
    public static unsafe class HostDXLogicContext
    {
        /// <summary>The context of the open project's DX logic, as the host makes it; null with no project open.</summary>
        public static DxAPI.NreDXLogicContext Active()
        {
            NreDXLogic* logic = Module1.NreDXLogic_GetActive();
            return logic == null ? null : DxAPI.NreDXLogicContext.Generate(logic, HostMainFrame.IdOf(NativeHost.Project));
        }
    }
}
