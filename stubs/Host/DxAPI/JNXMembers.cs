// Stands in for the host's DxAPI members the Hub JNX export and import (096) call: whether a project is a
// temporary (never saved) or protected one, its attributes of a group, the client ids (attribute "ClientId") and
// server ids of its devices that a sync matches, its advisors (the devices tagged with an advisor's name in their
// "SXAdvisorRelated" attribute), placing a generated device on a drawing, the host's temporary folder, and the
// open projects by file. Compiled into DxAPI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;

namespace DxAPI
{
    /// <summary>An advisor of a project: its name and the devices that belong to it.</summary>
    public class ProjectAdvisor
    {
        public const string RelatedAttributeName = "SXAdvisorRelated";

        internal ProjectAdvisor(Project project, string name)
        {
            Project = project;
            Name = name;
        }

        public Project Project { get; }
        public string Name { get; }

        public List<NreAPI.Device> Children =>
            Project.InvokeDeviceListMethod(2, devices => devices.Where(d => d.GetAttribute(RelatedAttributeName)?.Value?.ToString() == Name).ToList());
    }

    public partial class Project
    {
        /// <summary>A project the host made without a file (not saved yet).</summary>
        public bool TempProject => Host == null || string.IsNullOrEmpty(Host.FilePath);

        /// <summary>Projects of the stand-in host carry no password protection.</summary>
        public bool Protected => false;

        /// <summary>The project's attributes of the group whose names start with the prefix, by name.</summary>
        public Dictionary<string, string> GetAttributesFromGroup(string groupName, string prefix)
        {
            return Host == null ? null : HostProjectAttributes.Of(Host)
                .Where(a => a.Group == groupName && a.Name.StartsWith(prefix ?? "", StringComparison.Ordinal))
                .GroupBy(a => a.Name).ToDictionary(g => g.Key, g => g.Last().Value);
        }

        /// <summary>Replaces the group's attributes that start with the prefix by those given (named with the prefix).</summary>
        public void SetAttributesForGroup(string groupName, string prefix, Dictionary<string, string> attributes)
        {
            if (Host == null) return;
            HostProjectAttributes.Of(Host).RemoveAll(a => a.Group == groupName && a.Name.StartsWith(prefix ?? "", StringComparison.Ordinal));
            foreach (KeyValuePair<string, string> a in attributes ?? new Dictionary<string, string>())
                HostProjectAttributes.Set(Host, groupName, a.Key.StartsWith(prefix ?? "", StringComparison.Ordinal) ? a.Key : prefix + a.Key, a.Value);
        }

        /// <summary>Forgets the client ids of the project's devices, so a copy of the project syncs as new.</summary>
        public void RemoveALLUIDs()
        {
            InvokeDeviceListMethod(2, devices =>
            {
                foreach (NreAPI.Device d in devices) d.RemoveAttribute("ClientId");
                return true;
            });
        }

        /// <summary>The project's devices by the client ids listed and by their server ids (the given attribute).</summary>
        public ProjectSyncByPtrInfo GetProjectSyncByPtrInfo(List<string> clientIds, string serverIdAttribute)
        {
            var info = new ProjectSyncByPtrInfo { m_UIDToNObjID = new Dictionary<string, int>(), m_ServerIDToNObjID = new Dictionary<string, int>() };
            var wanted = new HashSet<string>(clientIds ?? new List<string>());
            InvokeDeviceListMethod(2, devices =>
            {
                foreach (NreAPI.Device d in devices)
                {
                    string clientId = d.GetAttribute("ClientId")?.Value?.ToString();
                    if (clientId != null && wanted.Contains(clientId)) info.m_UIDToNObjID[clientId] = d.Index;
                    string serverId = string.IsNullOrEmpty(serverIdAttribute) ? null : d.GetAttribute(serverIdAttribute)?.Value?.ToString();
                    if (!string.IsNullOrEmpty(serverId)) info.m_ServerIDToNObjID[serverId] = d.Index;
                }
                return true;
            });
            return info;
        }

        /// <summary>The names of the advisors the project's devices belong to.</summary>
        public IEnumerable<string> SXRelatedAdvisors =>
            InvokeDeviceListMethod(2, devices => devices.Select(d => d.GetAttribute(ProjectAdvisor.RelatedAttributeName)?.Value?.ToString())
                .Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList());

        public void InvokeAdvisorWithMethod(string advisorName, Action<ProjectAdvisor> method)
        {
            method(new ProjectAdvisor(this, advisorName));
        }
    }

    public partial class Drawing
    {
        /// <summary>Places the device the generator makes (by its index) on the drawing; its shape, or null.</summary>
        public unsafe Shape CreateDevice(Func<int> generator)
        {
            int index = generator();
            HostDrawing drawing = NativeHeap.Get<HostDrawing>(GetSource(null));
            HostDevice device = index <= 0 || drawing == null ? null : drawing.Project.GetDevice(index);
            if (device == null) return null;
            device.Parent?.Sons.Remove(device);
            device.Parent = drawing.Root;
            drawing.Root.Sons.Add(device);
            return (Shape)Shape.GetObjectCreator().Create(NativeHeap.Ptr(device));
        }
    }

    public partial class Application
    {
        /// <summary>The host's working folder under the temporary folder; emptied first when asked.</summary>
        public static string GetTempFolder(bool clean = false)
        {
            string folder = Path.Combine(Path.GetTempPath(), "DesignXpert");
            if (clean && Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The open project read from that file, or null.</summary>
        public static Project GetProjectOpenedByPathName(string path)
        {
            HostProject p = NativeHost.Project;
            return p != null && !string.IsNullOrEmpty(p.FilePath) && string.Equals(Path.GetFullPath(p.FilePath), Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase)
                ? new Project(HostMainFrame.IdOf(p)) : null;
        }

        /// <summary>Closes the project, saving it first unless told not to.</summary>
        public static void CloseProject(Project project, bool noSave)
        {
            HostProject p = project == null ? null : HostMainFrame.ProjectById(project.GetProjectID());
            if (p == null || p != NativeHost.Project) return;
            if (!noSave && !p.ReadOnly) HostMainFrame.SaveProject(p);
            NativeHost.Close();
        }
    }
}
