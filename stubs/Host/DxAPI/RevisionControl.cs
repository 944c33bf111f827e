// Stands in for the host's revision-control side that DxAPI calls: its connection settings for the
// revision-control server (SxProxyParam: the timeout of its Sprint SERVERS.XML, under db/files/favorites/Sprint
// beside the host) and its advisor windows, in which it opens stored revisions of the project. The
// stand-in host draws no advisor: it keeps each one it opens (HostAdvisors.Opened) and prints it.
// Compiled into DxAPI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Host;

internal static partial class Module1
{
    /// <summary>The host's SxProxyParam: false before the host has started; the timeout is 3 minutes unless SERVERS.XML sets one.</summary>
    internal static bool SxProxyParam_Get(out int timeout)
    {
        timeout = 180000;
        if (HostMainFrame.Current == null) return false;
        string file = Path.Combine(HostMainFrame.AppPath, "db", "files", "favorites", "Sprint", "SERVERS.XML");
        if (!File.Exists(file)) return true;
        XAttribute set = XDocument.Load(file).Descendants("uploadSettings").Select(e => e.Attribute("timeout")).FirstOrDefault(a => a != null);
        int value;
        if (set != null && int.TryParse(set.Value, out value)) timeout = value;
        return true;
    }

    /// <summary>CMainFrame::OpenAdvisor: opens each revision given (null: none) in an advisor window.</summary>
    internal static bool CMainFrame_OpenAdvisor(string revision1, int step1, string revision2, int step2, string sessionId, bool readOnly, out string error)
    {
        error = null;
        if (HostMainFrame.Current == null)
        {
            error = "The host has not started";
            return false;
        }
        List<HostAdvisor> advisors = new[] { Tuple.Create(revision1, step1), Tuple.Create(revision2, step2) }
            .Where(r => !string.IsNullOrEmpty(r.Item1))
            .Select(r => new HostAdvisor(r.Item1, r.Item2 == 2, readOnly, sessionId)).ToList();
        if (advisors.Count == 0)
        {
            error = "No revision was chosen to open.";
            return false;
        }
        foreach (HostAdvisor a in advisors)
        {
            HostAdvisors.Opened.Add(a);
            Console.WriteLine("Host: advisor opened on " + a);
        }
        return true;
    }
}

namespace Host
{
    /// <summary>An advisor window the host opened on a stored revision of the project.</summary>
    public class HostAdvisor
    {
        public HostAdvisor(string revisionId, bool asBuilt, bool readOnly, string sessionId)
        {
            RevisionId = revisionId;
            AsBuilt = asBuilt;
            ReadOnly = readOnly;
            SessionId = sessionId;
        }

        public string RevisionId { get; private set; }
        public bool AsBuilt { get; private set; }
        public bool ReadOnly { get; private set; }
        public string SessionId { get; private set; }

        public override string ToString()
        {
            return "revision " + RevisionId + (AsBuilt ? ", as built" : ", as designed") + (ReadOnly ? ", read-only" : ", editable");
        }
    }

    public static class HostAdvisors
    {
        public static readonly List<HostAdvisor> Opened = new List<HostAdvisor>();
    }
}
