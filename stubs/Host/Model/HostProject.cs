// Stands in for the native host's project: its drawings, the devices placed in them (each with an
// index unique in the project), the links between device ports, and the device library it draws
// from. A project is read from a plain XML file (see Load).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Host
{
    public class HostProject
    {
        private readonly Dictionary<int, HostDevice> byIndex = new Dictionary<int, HostDevice>();
        private int nextIndex = 1;

        public HostProject(string name, DeviceLibrary library)
        {
            Name = name;
            Library = library;
            Drawings = new List<HostDrawing>();
            Links = new List<HostLink>();
            Vlans = new HostVlanManager();
            Selection = new HashSet<object>();
        }

        public string Name { get; set; }
        public string FilePath { get; set; }
        /// <summary>Opened read-only: the host does not write it back.</summary>
        public bool ReadOnly { get; set; }
        public HostVlanManager Vlans { get; private set; }
        public DeviceLibrary Library { get; private set; }
        public List<HostDrawing> Drawings { get; private set; }
        public List<HostLink> Links { get; private set; }
        /// <summary>The objects selected on the project's drawings (devices marked Selected="true" when it opens).</summary>
        public HashSet<object> Selection { get; private set; }

        public IEnumerable<HostDevice> Devices
        {
            get { return byIndex.Values.OrderBy(d => d.Index); }
        }

        public HostDrawing AddDrawing(string name)
        {
            HostDrawing drawing = new HostDrawing(this, name);
            Drawings.Add(drawing);
            return drawing;
        }

        public HostDevice GetDevice(int index)
        {
            HostDevice d;
            return byIndex.TryGetValue(index, out d) ? d : null;
        }

        public HostDevice FindDevice(string name)
        {
            return Devices.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal void Register(HostDevice device)
        {
            device.Index = nextIndex++;
            byIndex[device.Index] = device;
        }

        internal void Unregister(HostDevice device)
        {
            byIndex.Remove(device.Index);
            Links.RemoveAll(l => l.From.Device == device || l.To.Device == device);
        }

        public HostLink Link(HostPort from, HostPort to)
        {
            if (from == null || to == null || from.Link != null || to.Link != null) return null;
            HostLink link = new HostLink(from, to);
            Links.Add(link);
            return link;
        }

        /// <summary>
        /// Reads a project file: &lt;Project Name=".."&gt; holding &lt;Drawing Name=".."&gt;s of
        /// &lt;Device Product=".." Name=".." Quantity=".."&gt;s (with &lt;Attribute Name Value Type ReadOnly&gt;s and inner
        /// &lt;Device&gt;s), &lt;Link From="device/port" To="device/port" Media Speed Length&gt;s and the project's
        /// &lt;Vlan Id Name Service&gt;s.
        /// </summary>
        public static HostProject Load(string path, DeviceLibrary library)
        {
            XElement root = XDocument.Load(path).Root;
            if (root == null || root.Name.LocalName != "Project")
                throw new InvalidDataException("Not a project file: " + path);
            HostProject project = new HostProject((string)root.Attribute("Name") ?? Path.GetFileNameWithoutExtension(path), library);
            project.FilePath = path;
            foreach (XElement x in root.Elements("Drawing"))
            {
                HostDrawing drawing = project.AddDrawing((string)x.Attribute("Name") ?? "Drawing");
                foreach (XElement d in x.Elements("Device"))
                    ReadDevice(project, drawing.Root, d);
            }
            foreach (XElement x in root.Elements("Link"))
            {
                HostLink link = project.Link(project.FindPort((string)x.Attribute("From")), project.FindPort((string)x.Attribute("To")));
                if (link == null)
                    throw new InvalidDataException("Cannot link " + (string)x.Attribute("From") + " to " + (string)x.Attribute("To"));
                link.MediaType = (string)x.Attribute("Media") ?? "";
                link.Speed = (uint?)x.Attribute("Speed") ?? 0;
                link.CableLength = (uint?)x.Attribute("Length") ?? 0;
            }
            foreach (XElement x in root.Elements("Vlan"))
            {
                HostVlan vlan = project.Vlans.Add((int)x.Attribute("Id"), (string)x.Attribute("Name"));
                if (vlan != null) vlan.ServiceName = (string)x.Attribute("Service") ?? vlan.Label;
            }
            HostProjectAttributes.Read(project, root);
            foreach (HostDevice d in project.Devices) d.Modified = false;
            return project;
        }

        private static void ReadDevice(HostProject project, HostDevice parent, XElement x)
        {
            string product = (string)x.Attribute("Product");
            LibraryEntry entry = project.Library.Find(product);
            if (entry == null)
                throw new InvalidDataException("Product not in the device library: " + product);
            HostDevice device = parent.Attach(entry);
            if (x.Attribute("Name") != null) device.Name = (string)x.Attribute("Name");
            device.SystemSelected = (bool?)x.Attribute("SystemSelected") ?? false;
            if ((bool?)x.Attribute("Selected") == true) project.Selection.Add(device);
            if (x.Attribute("Quantity") != null) device.SetProperty(HostProperty.QuantityId, (double)x.Attribute("Quantity"));
            foreach (XElement a in x.Elements("Attribute"))
            {
                HostAttributeType type;
                if (!Enum.TryParse((string)a.Attribute("Type") ?? "String", true, out type)) type = HostAttributeType.String;
                device.AddAttribute((string)a.Attribute("Name"), (string)a.Attribute("Value"), type).ReadOnly = (bool?)a.Attribute("ReadOnly") ?? false;
            }
            foreach (XElement d in x.Elements("Device"))
                ReadDevice(project, device, d);
        }

        /// <summary>A port named "device name/port name".</summary>
        public HostPort FindPort(string devicePort)
        {
            if (string.IsNullOrEmpty(devicePort)) return null;
            int slash = devicePort.IndexOf('/');
            if (slash <= 0) return null;
            HostDevice device = FindDevice(devicePort.Substring(0, slash));
            return device == null ? null : device.FindPort(devicePort.Substring(slash + 1));
        }
    }

    /// <summary>A drawing (page) of a project; its root device holds the devices placed on it.</summary>
    public class HostDrawing
    {
        public HostDrawing(HostProject project, string name)
        {
            Project = project;
            Name = name;
            Root = new HostDevice(project, null, HostClass.NreGraphicDevice);
            Root.Name = name;
        }

        public HostProject Project { get; private set; }
        public string Name { get; set; }
        public HostDevice Root { get; private set; }
    }

    /// <summary>A port of a device, free or joined by one link.</summary>
    public class HostPort
    {
        public HostPort(HostDevice device, string name)
        {
            Device = device;
            Name = name;
            Config = new HostPortConfig(this);
        }

        public HostDevice Device { get; private set; }
        public string Name { get; private set; }
        public HostLink Link { get; internal set; }
        public HostPortConfig Config { get; private set; }
    }

    /// <summary>Settings of a port: switched or routed, aggregation group, VLANs and addresses.</summary>
    public class HostPortConfig
    {
        public HostPortConfig(HostPort port)
        {
            Port = port;
            Switched = true;
            AggregateGroup = "";
            Vlans = new HostVlanContainer();
            IPv4 = new HostIpContainer(4);
            IPv6 = new HostIpContainer(6);
        }

        public HostPort Port { get; private set; }
        public bool Switched { get; set; }
        public string AggregateGroup { get; set; }
        public HostVlanContainer Vlans { get; private set; }
        public HostIpContainer IPv4 { get; private set; }
        public HostIpContainer IPv6 { get; private set; }

        public void CopyFrom(HostPortConfig other)
        {
            if (other == this) return;
            Switched = other.Switched;
            AggregateGroup = other.AggregateGroup;
            Vlans.Trunk = other.Vlans.Trunk;
            Vlans.Ids.Clear();
            Vlans.Ids.AddRange(other.Vlans.Ids);
            IPv4.CopyFrom(other.IPv4);
            IPv6.CopyFrom(other.IPv6);
        }
    }

    /// <summary>The IP addresses of a port for one family (4 or 6), at most 100.</summary>
    public class HostIpContainer
    {
        public const int MaxAddresses = 100;

        public HostIpContainer(int family)
        {
            Family = family;
            Addresses = new List<HostAddress>();
            LinkLocal = new HostAddress(family) { Address = "" };
        }

        public int Family { get; private set; }
        public bool Dhcp { get; set; }
        public List<HostAddress> Addresses { get; private set; }
        /// <summary>The IPv6 link-local address and whether it is shown.</summary>
        public HostAddress LinkLocal { get; private set; }
        public bool ShowLinkLocal { get; set; }
        public bool IsFull { get { return Addresses.Count >= MaxAddresses; } }
        public int MaxPrefix { get { return Family == 6 ? 128 : 32; } }

        public HostAddress Add(string address, int prefix)
        {
            if (IsFull || string.IsNullOrEmpty(address)) return null;
            HostAddress a = new HostAddress(Family) { Address = address, Prefix = prefix, Master = Addresses.Count == 0 };
            Addresses.Add(a);
            return a;
        }

        public void CopyFrom(HostIpContainer other)
        {
            if (other == this) return;
            Dhcp = other.Dhcp;
            ShowLinkLocal = other.ShowLinkLocal;
            Addresses.Clear();
            foreach (HostAddress a in other.Addresses) Add(a.Address, a.Prefix);
        }
    }

    /// <summary>An IP address of a port, with its prefix length; the first one is the master.</summary>
    public class HostAddress
    {
        public HostAddress(int family)
        {
            Family = family;
        }

        public int Family { get; private set; }
        public string Address { get; set; }
        public int Prefix { get; set; }
        public bool Master { get; set; }
        public int MaxPrefix { get { return Family == 6 ? 128 : 32; } }
    }

    /// <summary>The VLANs of a port: their ids, and whether the port is a trunk.</summary>
    public class HostVlanContainer
    {
        public const int MaxVlans = 4094;

        public HostVlanContainer()
        {
            Ids = new List<int>();
        }

        public bool Trunk { get; set; }
        public List<int> Ids { get; private set; }
    }

    /// <summary>The VLANs of a project (ids 1 to 4094; 1 and 1002 to 1005 are reserved).</summary>
    public class HostVlanManager
    {
        public HostVlanManager()
        {
            Vlans = new List<HostVlan>();
        }

        public List<HostVlan> Vlans { get; private set; }

        public static bool IsReserved(int id)
        {
            return id == 1 || (id >= 1002 && id <= 1005);
        }

        public bool IsFull
        {
            get { return FreeId < 0; }
        }

        /// <summary>The lowest id neither reserved nor used, or -1.</summary>
        public int FreeId
        {
            get
            {
                for (int id = 2; id <= HostVlanContainer.MaxVlans; id++)
                    if (!IsReserved(id) && !Vlans.Exists(v => v.Id == id)) return id;
                return -1;
            }
        }

        public HostVlan Add(int id, string label)
        {
            if (IsReserved(id) || Vlans.Exists(v => v.Id == id)) return null;
            HostVlan vlan = new HostVlan { Id = id, Label = label ?? "" };
            Vlans.Add(vlan);
            return vlan;
        }
    }

    public class HostVlan
    {
        public int Id { get; set; }
        public string Label { get; set; }
        public string ServiceName { get; set; }
        public int Color { get; set; }
    }

    /// <summary>A link between two ports, with its physical medium.</summary>
    public class HostLink
    {
        public HostLink(HostPort from, HostPort to)
        {
            From = from;
            To = to;
            from.Link = this;
            to.Link = this;
            MediaType = "";
            CableType = "";
            Description = "";
        }

        public HostPort From { get; private set; }
        public HostPort To { get; private set; }
        public string MediaType { get; set; }
        public string CableType { get; set; }
        public string Description { get; set; }
        public uint Speed { get; set; }
        public uint CableLength { get; set; }

        public HostPort Other(HostPort port)
        {
            return port == From ? To : From;
        }
    }
}
