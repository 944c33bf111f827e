// Stands in for the host's side of the auto-discovery window (146 EADGUI) as the host opens it
// (EADGUI.Program.Invoke): first the host opens its discovery file through the engine
// (EADEngine.OpenEADFile; the project's <Discovery File=".."/>, beside the project file unless the path
// is full; made new when it is not there yet), then hands the window its Cisco credentials for the
// online reports (NDReportsTab.SetCiscoCredentials; the project's <CCW User=".." Password=".."/>, the
// host's CCW registration, as its Cisco preferences page has it). Compiled into 146; the host program
// runs it by name before it calls an entry of EADGUI.exe (DiscoveryStart):
//   Host <project.xml> call EADGUI.exe EADGUI.Program Invoke ""
using System;
using System.IO;
using System.Xml.Linq;
using EADAPI;
using EADGUI;

namespace Host
{
    public static class HostDiscovery
    {
        public static void Open()
        {
            HostProject project = NativeHost.Project;
            XElement root = project == null || !File.Exists(project.FilePath) ? null : XDocument.Load(project.FilePath).Root;
            XElement discovery = root == null ? null : root.Element("Discovery");
            if (discovery != null)
            {
                string file = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(project.FilePath)), (string)discovery.Attribute("File"));
                string error = "";
                Console.WriteLine(EADEngine.CurrentEngine.OpenEADFile(file, !File.Exists(file), ref error) ? "Discovery file " + file + " open" : error);
            }
            XElement ccw = root == null ? null : root.Element("CCW");
            if (ccw == null)
                Console.WriteLine("No CCW registration: the online reports ask for Cisco credentials.");
            else
                NDReportsTab.SetCiscoCredentials((string)ccw.Attribute("User"), (string)ccw.Attribute("Password"));
        }
    }
}
