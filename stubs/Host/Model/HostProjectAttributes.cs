// Stands in for the host's project-level attributes: grouped name/value pairs a project carries
// (the connectors keep their link and publish status there), kept in the project file as
// <ProjectAttribute Group=".." Name=".." Value=".."/>, and the attributes the host calculates for a
// project (its name and file name). Also the host's one runtime, whose id names its favourites folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace Host
{
    public class HostProjectAttribute
    {
        public string Group { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public static class HostProjectAttributes
    {
        public const string RuntimeId = "Default";
        public const string CalculatedGroup = "General";
        private static readonly ConditionalWeakTable<HostProject, List<HostProjectAttribute>> table =
            new ConditionalWeakTable<HostProject, List<HostProjectAttribute>>();

        public static List<HostProjectAttribute> Of(HostProject project)
        {
            return table.GetOrCreateValue(project);
        }

        public static HostProjectAttribute Find(HostProject project, string name)
        {
            return Of(project).FirstOrDefault(a => a.Name == name);
        }

        public static void Set(HostProject project, string group, string name, string value)
        {
            HostProjectAttribute a = Find(project, name);
            if (a == null) Of(project).Add(a = new HostProjectAttribute { Name = name });
            a.Group = group;
            a.Value = value;
        }

        /// <summary>The attributes the host calculates, by name: the project's name and its file name.</summary>
        public static Dictionary<string, string> Calculated(HostProject project)
        {
            return new Dictionary<string, string>
            {
                { "Project Name", project.Name },
                { "File Name", string.IsNullOrEmpty(project.FilePath) ? "" : Path.GetFileName(project.FilePath) }
            };
        }

        public static void Read(HostProject project, XElement root)
        {
            foreach (XElement x in root.Elements("ProjectAttribute"))
                Set(project, (string)x.Attribute("Group") ?? "", (string)x.Attribute("Name"), (string)x.Attribute("Value") ?? "");
        }

        public static void Write(HostProject project, XElement root)
        {
            foreach (HostProjectAttribute a in Of(project))
                root.Add(new XElement("ProjectAttribute", new XAttribute("Group", a.Group ?? ""), new XAttribute("Name", a.Name), new XAttribute("Value", a.Value ?? "")));
        }
    }
}
