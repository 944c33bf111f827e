// Stands in for the host's DxAPI members the CRM/ECM connectors (171, 074) call on the open
// projects: a project's file, read-only flag and own attributes (Host.HostProjectAttributes), the
// attributes the host calculates, the open projects, opening and closing a project, the output
// window, the registration the host was installed with (HKLM ...\Registration "User Name" and
// "Password"), undo grouping (nothing to group here), a drawing's picture, the project's CCW config
// sets (none: the host stand-in never uploads to CCW) and the host's runtime id. Compiled into DxAPI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using Microsoft.Win32;

namespace DxAPI
{
    public partial class Project
    {
        private HostProject Host => HostMainFrame.ProjectById(m_ProjectID);

        public string SourceFilePath => Host == null ? null : Host.FilePath;

        public bool ReadOnly
        {
            get { return Host != null && Host.ReadOnly; }
            set { if (Host != null) Host.ReadOnly = value; }
        }

        public bool SetAttributeValue(string groupName, string attributeName, string value)
        {
            if (Host == null || string.IsNullOrEmpty(attributeName)) return false;
            HostProjectAttributes.Set(Host, groupName, attributeName, value);
            return true;
        }

        public string GetAttributeValue(string attributeName)
        {
            HostProjectAttribute a = Host == null ? null : HostProjectAttributes.Find(Host, attributeName);
            return a == null ? "" : a.Value;
        }

        public void RemoveAttribute(string attributeName)
        {
            if (Host != null) HostProjectAttributes.Of(Host).RemoveAll(a => a.Name == attributeName);
        }

        /// <summary>The project's attribute names by group; with calculated set, the calculated ones too.</summary>
        public bool GetAttributes(Dictionary<string, List<string>> groupsPerAttributes, bool calculated)
        {
            if (Host == null) return false;
            foreach (HostProjectAttribute a in HostProjectAttributes.Of(Host))
                Add(groupsPerAttributes, a.Group ?? "", a.Name);
            if (calculated) GetDefaultAttributes(groupsPerAttributes);
            return true;
        }

        public bool GetDefaultAttributes(Dictionary<string, List<string>> predefinedAttributes)
        {
            if (Host == null) return false;
            foreach (string name in HostProjectAttributes.Calculated(Host).Keys)
                Add(predefinedAttributes, HostProjectAttributes.CalculatedGroup, name);
            return true;
        }

        public string GetPredefinedAttributeValue(string attributeName, bool recalculate)
        {
            string value;
            return Host != null && HostProjectAttributes.Calculated(Host).TryGetValue(attributeName, out value) ? value : "";
        }

        private static void Add(Dictionary<string, List<string>> groups, string group, string name)
        {
            List<string> names;
            if (!groups.TryGetValue(group, out names)) groups[group] = names = new List<string>();
            if (!names.Contains(name)) names.Add(name);
        }

        /// <summary>
        /// Runs a method of an advisor's class once: the class is made from its module, its method
        /// called without arguments; false (with the reason) when it cannot run or answers false.
        /// </summary>
        public bool InvokeAdvisorWithMethodTransient(string advisorName, ElterixAPI.ClrMethodInfo method, ref string errMsg)
        {
            try
            {
                Type type = Assembly.LoadFrom(method.ModulePath).GetType(method.ClassName, true);
                System.Reflection.MethodInfo m = type.GetMethod(method.MethodName, Type.EmptyTypes);
                if (m == null)
                {
                    errMsg = "Advisor " + advisorName + " has no method " + method.MethodName;
                    return false;
                }
                object result = m.Invoke(m.IsStatic ? null : Activator.CreateInstance(type), null);
                return !(result is bool) || (bool)result;
            }
            catch (Exception e)
            {
                errMsg = (e.InnerException ?? e).Message;
                return false;
            }
        }

        /// <summary>The projects open in the host, by their file path.</summary>
        public static bool GetOpenProjectsMap(ref Hashtable map)
        {
            for (int id = 1; HostMainFrame.ProjectById(id) != null; id++)
            {
                HostProject p = HostMainFrame.ProjectById(id);
                if (!string.IsNullOrEmpty(p.FilePath)) map[p.FilePath] = new Project(id);
            }
            return true;
        }
    }

    public partial class Application
    {
        public static bool GetRegistrationInfo(ref string username, ref string password)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SolbeTia\\Solbetia DesignXpert\\Registration"))
            {
                if (key == null || key.GetValue("User Name") == null) return false;
                username = (string)key.GetValue("User Name");
                password = (string)key.GetValue("Password") ?? "";
                return true;
            }
        }

        public void BeginAction(string action) { NativeHost.Log("Host: begin " + action); }

        public void EndAction(string action) { NativeHost.Log("Host: end " + action); }

        public static bool OpenProject(string path, bool readOnly)
        {
            return HostMainFrame.OpenProject(path, readOnly) != null;
        }

        public static void OpenSharePointProject(string path, bool readOnly)
        {
            HostMainFrame.OpenProject(path, readOnly);
        }

        public static void CloseCurrentProject(bool save)
        {
            if (save && NativeHost.Project != null && !NativeHost.Project.ReadOnly) HostMainFrame.SaveProject(NativeHost.Project);
            NativeHost.Close();
        }

        public static void SendOutputData(string message, OutputDestination destination)
        {
            NativeHost.Log(message);
        }
    }

    public partial class Drawing
    {
        public unsafe bool CreateDrawingJPEG(string imgFullPath, string drawingName)
        {
            GDrawing* source = GetSource(null);
            return source != null && Module1.GDrawing_WritePreview(source, imgFullPath);
        }
    }

    public partial class UploadServices
    {
        public static void GetProjectConfigSets(ref Hashtable configSets, ref Hashtable prettyNamesForConfigSets)
        {
        }
    }

    public partial class QueryResultsHelper
    {
        public bool GetRunTimeID(out string runtimeId)
        {
            runtimeId = HostProjectAttributes.RuntimeId;
            return true;
        }
    }
}
