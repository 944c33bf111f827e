// The native arguments the host makes from its project for the glue entries it calls (used by the
// `call` command): the port dialog's PORTS_CONFIG (the ports named, as the host's port list, with the
// link data of their device: "Core 1/Gi1/0/3", "Access 1/Gi1/0/1,Access 1/Gi1/0/3", or "Core 1" for all
// its ports) and the link dialog's LINKS_CONFIG (the links on the ports named, or on all of a device's
// ports: "Edge"). The dialogs take the project's VLANs from the open project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Host
{
    public static unsafe class HostNativeArguments
    {
        // ELinkXpertMode (080): PortConfig = 0, LinkConfig = 3.
        private const int PortConfigMode = 0;
        private const int LinkConfigMode = 3;

        /// <summary>True for a pointer to a native argument the host makes from a command-line argument.</summary>
        public static bool Makes(Type type)
        {
            return type.IsPointer && (type.GetElementType().Name == "PORTS_CONFIG" || type.GetElementType().Name == "LINKS_CONFIG");
        }

        private static readonly List<HostPort> madePorts = new List<HostPort>();
        private static readonly List<HostLink> madeLinks = new List<HostLink>();

        public static void* Make(Type type, string argument, HostProject project)
        {
            List<HostPort> ports = Ports(argument, project);
            if (type.GetElementType().Name == "PORTS_CONFIG") madePorts.AddRange(ports);
            else madeLinks.AddRange(ports.Where(p => p.Link != null).Select(p => p.Link).Distinct());
            if (type.GetElementType().Name == "PORTS_CONFIG")
            {
                // { objId: the port list, connGObjId: the device's link data, mode }
                uint* config = (uint*)NativeHeap.Alloc(12);
                config[0] = (uint)HostLinkData.PortsOf(ports);
                config[1] = (uint)HostLinkData.ContainerOf(ports[0].Device);
                config[2] = PortConfigMode;
                return config;
            }
            // { objId: the link list, connGObjId and cloudFlowGObjId: none (each link's ends keep theirs), mode }
            uint* links = (uint*)NativeHeap.Alloc(16);
            links[0] = (uint)HostLinkData.LinksOf(ports);
            links[1] = 0;
            links[2] = 0;
            links[3] = LinkConfigMode;
            return links;
        }

        /// <summary>Prints the settings the host keeps for the ports and links it handed to the entry called.</summary>
        public static void PrintMade()
        {
            foreach (HostPort p in madePorts)
                Console.WriteLine("  " + p.Device.Name + "/" + p.Name + ": switched " + p.Config.Switched + ", group " + p.Config.AggregateGroup
                    + ", VLANs " + string.Join(",", p.Config.Vlans.Ids)
                    + ", IPv4 " + string.Join(",", p.Config.IPv4.Addresses.Select(a => a.Address + "/" + a.Prefix))
                    + ", IPv6 " + string.Join(",", p.Config.IPv6.Addresses.Select(a => a.Address + "/" + a.Prefix)));
            foreach (HostLink l in madeLinks)
                Console.WriteLine("  link \"" + l.Description + "\" " + l.MediaType + ": " + l.From.Device.Name + " " + l.From.Name
                    + " VLANs " + string.Join(",", l.From.Config.Vlans.Ids) + ", " + l.To.Device.Name + " " + l.To.Name + " VLANs " + string.Join(",", l.To.Config.Vlans.Ids));
            madePorts.Clear();
            madeLinks.Clear();
        }

        /// <summary>The ports named ("device/port", comma-separated), or all ports of a device named.</summary>
        private static List<HostPort> Ports(string argument, HostProject project)
        {
            List<HostPort> ports = new List<HostPort>();
            foreach (string name in argument.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                HostDevice device = project.FindDevice(name);
                HostPort port = device == null ? project.FindPort(name) : null;
                if (device == null && port == null) throw new ArgumentException("No device or port " + name + " in the project");
                if (device != null) ports.AddRange(device.Ports); else ports.Add(port);
            }
            if (ports.Count == 0) throw new ArgumentException("No ports named");
            return ports;
        }
    }
}
