// Stands in for the native host's link data of a device (ILinkDataContainer with its NreLinkDataPorts
// and NreLinkList): native lists, laid out as the wrappers walk them (head at +4; each node: next at
// +0, element at +8), of the device's ports and of the links on them.
using System.Collections.Generic;
using System.Linq;

namespace Host
{
    public static unsafe class HostLinkData
    {
        /// <summary>The device's link-data container (it names the device).</summary>
        public static ILinkDataContainer* ContainerOf(HostDevice device)
        {
            return (ILinkDataContainer*)NativeHeap.Ptr(device);
        }

        /// <summary>The device's ports as a native list of NreLinkDataPort*.</summary>
        public static NreLinkDataPorts* PortsOf(HostDevice device)
        {
            return (NreLinkDataPorts*)List(device.Ports.Cast<object>());
        }

        /// <summary>Some ports (of one device) as a native list of NreLinkDataPort*.</summary>
        public static NreLinkDataPorts* PortsOf(IEnumerable<HostPort> ports)
        {
            return (NreLinkDataPorts*)List(ports.Cast<object>());
        }

        /// <summary>The links of some ports as a native list of CLinkConfig*.</summary>
        public static NreLinkList* LinksOf(IEnumerable<HostPort> ports)
        {
            return (NreLinkList*)List(ports.Where(p => p.Link != null).Select(p => (object)p.Link));
        }

        /// <summary>The links on the device's ports as a native list of CLinkConfig*.</summary>
        public static NreLinkList* LinksOf(HostDevice device)
        {
            return (NreLinkList*)List(device.Ports.Where(p => p.Link != null).Select(p => (object)p.Link));
        }

        private static void* List(IEnumerable<object> items)
        {
            byte* list = (byte*)NativeHeap.Alloc(32);
            byte** last = (byte**)(list + 4);
            foreach (object item in items)
            {
                byte* node = (byte*)NativeHeap.Alloc(16);
                *(void**)(node + 8) = NativeHeap.Ptr(item);
                *last = node;
                last = (byte**)node;
            }
            return list;
        }
    }
}
