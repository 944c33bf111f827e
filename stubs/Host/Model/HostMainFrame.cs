// Stands in for the running host application as DxAPI sees it: its MFC main frame (which drawing is
// active, the select tool's mode, the find-results pane), its application object (edition, the
// freeze-prices mode), the projects it has open by id, its favourites, and its own project commands
// (open, save, replace a device, run a report). The main frame exists once the host has started.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Host
{
    public enum HostFreezeMode
    {
        None,
        All,
        New
    }

    public class HostMainFrame : HostObject
    {
        private static HostMainFrame current;
        private static readonly Dictionary<int, HostProject> projects = new Dictionary<int, HostProject>();
        private HostDrawing activeDrawing;

        private HostMainFrame() : base(HostClass.Define("CMainFrame", HostClass.CObject))
        {
            Favorites = new List<HostFavorite>();
            Recent = new List<string>();
            FrozenPrices = new Dictionary<HostDevice, double>();
            Edition = 3;
        }

        /// <summary>The main frame, or null before the host has started.</summary>
        public static HostMainFrame Current
        {
            get
            {
                if (NativeHost.ClrObjHelper == null) return null;
                return current ?? (current = new HostMainFrame());
            }
        }

        /// <summary>The drawing shown: the one last activated in the open project, else its first.</summary>
        public HostDrawing ActiveDrawing
        {
            get
            {
                HostProject p = NativeHost.Project;
                if (p == null) return null;
                if (activeDrawing == null || !p.Drawings.Contains(activeDrawing)) activeDrawing = p.Drawings.FirstOrDefault();
                return activeDrawing;
            }
            set { activeDrawing = value; }
        }

        public int Edition { get; set; }
        public bool ReplaceMode { get; set; }
        public int FindResultsPane { get; set; }
        public HostFreezeMode FreezeMode { get; private set; }
        /// <summary>Devices whose prices are frozen, with the price each keeps.</summary>
        public Dictionary<HostDevice, double> FrozenPrices { get; private set; }
        public List<HostFavorite> Favorites { get; private set; }
        /// <summary>Projects opened, most recent first.</summary>
        public List<string> Recent { get; private set; }
        /// <summary>Signed in to CCO (the vendor's ordering site).</summary>
        public bool LoggedIn { get; set; }

        /// <summary>The folder the host runs from (its program folder).</summary>
        public static string AppPath
        {
            get { return Path.GetDirectoryName(typeof(HostMainFrame).Assembly.Location); }
        }

        // ---- projects by id

        public static int IdOf(HostProject project)
        {
            if (project == null) return 0;
            lock (projects)
            {
                foreach (KeyValuePair<int, HostProject> p in projects)
                    if (p.Value == project) return p.Key;
                int id = projects.Count + 1;
                projects[id] = project;
                return id;
            }
        }

        public static HostProject ProjectById(int id)
        {
            lock (projects)
            {
                HostProject p;
                if (projects.TryGetValue(id, out p)) return p;
            }
            HostProject open = NativeHost.Project;
            return open != null && IdOf(open) == id ? open : null;
        }

        /// <summary>Opens a project file and makes it the active project; null when it cannot be read.</summary>
        public static HostProject OpenProject(string path, bool readOnly)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            HostProject p = HostProject.Load(path, NativeHost.Project != null ? NativeHost.Project.Library : DeviceLibrary.LoadDefault());
            p.ReadOnly = readOnly;
            NativeHost.Open(p);
            IdOf(p);
            if (Current != null)
            {
                Current.Recent.Remove(path);
                Current.Recent.Insert(0, path);
            }
            return p;
        }

        /// <summary>Writes the project back to its file in the format HostProject.Load reads.</summary>
        public static bool SaveProject(HostProject project)
        {
            if (project == null || project.ReadOnly || string.IsNullOrEmpty(project.FilePath)) return false;
            XElement root = new XElement("Project", new XAttribute("Name", project.Name));
            foreach (HostDrawing d in project.Drawings)
                root.Add(new XElement("Drawing", new XAttribute("Name", d.Name), d.Root.Sons.Select(WriteDevice)));
            foreach (HostLink l in project.Links)
            {
                XElement x = new XElement("Link", new XAttribute("From", l.From.Device.Name + "/" + l.From.Name),
                    new XAttribute("To", l.To.Device.Name + "/" + l.To.Name));
                if (l.MediaType.Length > 0) x.Add(new XAttribute("Media", l.MediaType));
                if (l.Speed != 0) x.Add(new XAttribute("Speed", l.Speed));
                if (l.CableLength != 0) x.Add(new XAttribute("Length", l.CableLength));
                root.Add(x);
            }
            HostProjectAttributes.Write(project, root);
            new XDocument(root).Save(project.FilePath);
            foreach (HostDevice d in project.Devices) d.Modified = false;
            return true;
        }

        private static XElement WriteDevice(HostDevice d)
        {
            XElement x = new XElement("Device", new XAttribute("Product", d.Entry.CatalogNumber), new XAttribute("Name", d.Name));
            foreach (HostAttribute a in d.Attributes)
            {
                XElement xa = new XElement("Attribute", new XAttribute("Name", a.Name), new XAttribute("Value", a.Value ?? ""));
                if (a.Type != HostAttributeType.String) xa.Add(new XAttribute("Type", a.Type));
                if (a.ReadOnly) xa.Add(new XAttribute("ReadOnly", true));
                x.Add(xa);
            }
            x.Add(d.Sons.Select(WriteDevice));
            return x;
        }

        // ---- commands on the open project

        /// <summary>
        /// Replaces a device placed in a drawing by a device of another product: the new device takes
        /// the old one's place, name, attributes, components and the links on ports of the same name.
        /// </summary>
        public HostDevice ReplaceDevice(HostDevice old, LibraryEntry entry)
        {
            if (old == null || entry == null || old.Parent == null || old.Entry == null) return null;
            HostProject project = old.Project;
            List<Tuple<string, HostPort>> links = old.Ports.Where(p => p.Link != null)
                .Select(p => Tuple.Create(p.Name, p.Link.Other(p))).ToList();
            HostDevice parent = old.Parent;
            int place = parent.Sons.IndexOf(old);
            HostDevice made = parent.Attach(entry);
            parent.Sons.Remove(made);
            parent.Sons.Insert(place, made);
            made.Name = old.Name;
            foreach (HostAttribute a in old.Attributes)
                made.AddAttribute(a.Name, a.Value, a.Type).ReadOnly = a.ReadOnly;
            foreach (HostDevice son in old.Sons.ToList())
            {
                old.Sons.Remove(son);
                son.Parent = made;
                made.Sons.Add(son);
            }
            old.Remove();
            foreach (Tuple<string, HostPort> l in links)
                project.Link(made.FindPort(l.Item1), l.Item2);
            if (FreezeMode == HostFreezeMode.New) FrozenPrices[made] = entry.Price;
            return made;
        }

        /// <summary>Freezes the prices of the devices there are now (All), of those added from now on (New), or none.</summary>
        public void SetFreezeMode(HostFreezeMode mode)
        {
            FreezeMode = mode;
            if (mode == HostFreezeMode.None) FrozenPrices.Clear();
            if (mode == HostFreezeMode.All && NativeHost.Project != null)
                foreach (HostDevice d in NativeHost.Project.Devices)
                    FrozenPrices[d] = Convert.ToDouble(d.GetProperty(HostProperty.PriceId), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs a report the way the host's report engine is asked to: a report definition
        /// (&lt;file description suffix templatePath .../&gt;) over the devices of the range (1 the project,
        /// 2 the active drawing); the stand-in writes them as a plain tab-separated table.
        /// </summary>
        public bool RunReport(string xml, string folder, int range, out string outputFile, out string error)
        {
            outputFile = null;
            error = null;
            HostProject project = NativeHost.Project;
            if (project == null) { error = "No project is open"; return false; }
            XElement def;
            try { def = XElement.Parse(xml); }
            catch (Exception e) { error = "Bad report definition: " + e.Message; return false; }
            string template = (string)def.Attribute("templatePath");
            if (!string.IsNullOrEmpty(template) && !File.Exists(template)) { error = "Report template not found: " + template; return false; }
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) { error = "Report folder not found: " + folder; return false; }
            string name = (string)def.Attribute("description") ?? project.Name;
            string suffix = ((string)def.Attribute("suffix") ?? "txt").ToLowerInvariant();
            IEnumerable<HostDrawing> drawings = range == 2 && ActiveDrawing != null ? new[] { ActiveDrawing } : (IEnumerable<HostDrawing>)project.Drawings;
            StringBuilder text = new StringBuilder("Drawing\tDevice\tCatalog number\tVendor\tPrice\n");
            foreach (HostDrawing d in drawings)
                foreach (HostDevice dev in d.Root.GetSons(true))
                    text.Append(d.Name).Append('\t').Append(dev.Name).Append('\t').Append(dev.Entry.CatalogNumber).Append('\t')
                        .Append(dev.Entry.Vendor).Append('\t').Append(Convert.ToString(dev.GetProperty(HostProperty.PriceId), CultureInfo.InvariantCulture)).Append('\n');
            outputFile = Path.Combine(folder, name + "." + suffix);
            File.WriteAllText(outputFile, text.ToString());
            return true;
        }
    }

    /// <summary>The drawings of a project by id (their place in the project, from 1) and their parents.</summary>
    public static class HostDrawings
    {
        private static readonly Dictionary<HostDrawing, HostDrawing> parents = new Dictionary<HostDrawing, HostDrawing>();

        public static int IdOf(HostDrawing d)
        {
            return d == null ? 0 : d.Project.Drawings.IndexOf(d) + 1;
        }

        public static HostDrawing ById(HostProject p, int id)
        {
            return p != null && id > 0 && id <= p.Drawings.Count ? p.Drawings[id - 1] : null;
        }

        public static HostDrawing ParentOf(HostDrawing d)
        {
            HostDrawing p;
            return d != null && parents.TryGetValue(d, out p) ? p : null;
        }

        public static void SetParent(HostDrawing d, HostDrawing parent)
        {
            parents[d] = parent;
        }
    }

    /// <summary>A device of a project kept in the favourites tree.</summary>
    public class HostFavorite
    {
        public string ProjectPath { get; set; }
        public int InstanceId { get; set; }
        public string DeviceName { get; set; }
    }
}
