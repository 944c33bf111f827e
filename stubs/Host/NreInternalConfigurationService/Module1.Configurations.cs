// Stands in for the native host's side of NreInternalConfigurationService's configurations: a device
// of the library made outside the project (held like a device on a drawing, but in none), the parent
// a configured device sits in, the option classes its product offers (with their quantity limits),
// links between configured ports, the devices and links of an open project, the engine's refresh of
// a device, and its product-tree map (a CMap from device to tree item). Compiled into
// NreInternalConfigurationService.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Host;

internal partial class Module1
{
    /// <summary>A product as the library lists it.</summary>
    internal class ProductInfo
    {
        public int ProductID;
        public string CatalogNumber;
        public string Name;
        public double Price;
    }

    /// <summary>An option class of a product: what it offers and how many of those a device takes (-1: no limit).</summary>
    internal class OptionClassInfo
    {
        public string CatalogNumber;
        public string Description;
        public int MinimumQuantity;
        public int MaximumQuantity;
        public List<ProductInfo> Components;

        public List<int> ComponentIDs { get { return Components.Select(c => c.ProductID).ToList(); } }
    }

    /// <summary>A link of the project between two device ports.</summary>
    internal class PortLink
    {
        public IntPtr FromDevice;
        public string FromPort;
        public int FromPortNumber;
        public IntPtr ToDevice;
        public string ToPort;
        public int ToPortNumber;
    }

    private static unsafe HostDevice Dev(NreDevice* device)
    {
        return NativeHeap.Get<HostDevice>(device);
    }

    /// <summary>A new device of the open project's library (by product id, catalog number or name), in no project; null when unknown.</summary>
    internal static unsafe NreDevice* Configuration_Create(object productIDOrName)
    {
        DeviceLibrary library = NativeHost.Project == null ? null : NativeHost.Project.Library;
        LibraryEntry entry = library == null ? null
            : productIDOrName is int ? library.Find((int)productIDOrName) : library.Find(Convert.ToString(productIDOrName, CultureInfo.InvariantCulture));
        if (entry == null)
        {
            return null;
        }
        HostDevice holder = new HostDevice(null, null);
        return (NreDevice*)NativeHeap.Ptr(holder.Attach(entry));
    }

    /// <summary>The device a device is configured in; null for a configuration's own device or a device placed in a drawing.</summary>
    internal static unsafe NreDevice* Configuration_GetParent(NreDevice* device)
    {
        return (NreDevice*)NativeHeap.Ptr(DeviceCatalog.PhysicalParent(Dev(device)));
    }

    internal static unsafe List<OptionClassInfo> Configuration_GetOptionClasses(NreDevice* device)
    {
        HostDevice d = Dev(device);
        DeviceLibrary library = NativeHost.Project == null ? null : NativeHost.Project.Library;
        if (d == null || d.Entry == null)
        {
            return new List<OptionClassInfo>();
        }
        return DeviceCatalog.OptionClassesOf(d.Entry, library).Select(oc => new OptionClassInfo
        {
            CatalogNumber = oc.OptionClass.CatalogNumber,
            Description = Convert.ToString(DeviceCatalog.Property(oc.OptionClass, "Description") ?? oc.OptionClass.Name, CultureInfo.InvariantCulture),
            MinimumQuantity = Limit(oc.OptionClass, "ElterixMinQtyValue"),
            MaximumQuantity = Limit(oc.OptionClass, "ElterixMaxQtyValue"),
            Components = oc.Components.Select(c => new ProductInfo { ProductID = c.ProductId, CatalogNumber = c.CatalogNumber, Name = c.Name, Price = c.Price }).ToList()
        }).ToList();
    }

    private static int Limit(LibraryEntry optionClass, string property)
    {
        int value;
        return int.TryParse(Convert.ToString(DeviceCatalog.Property(optionClass, property), CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : -1;
    }

    /// <summary>The engine recomputes a device's values before it is read; the stand-in keeps them current, so nothing is left to do.</summary>
    internal static unsafe void InvalidateFromDevice(NreDevice* device)
    {
    }

    /// <summary>Links two free ports (by name) of configured devices; 0 when a port is missing or taken.</summary>
    internal static unsafe int Configuration_Link(NreDevice* from, string fromPort, NreDevice* to, string toPort)
    {
        HostPort a = Dev(from) == null ? null : Dev(from).FindPort(fromPort);
        HostPort b = Dev(to) == null ? null : Dev(to).FindPort(toPort);
        if (a == null || b == null || a.Link != null || b.Link != null)
        {
            return 0;
        }
        new HostLink(a, b);
        return 1;
    }

    /// <summary>The strings of a CStringList (head at +4; each node: next at +0, its CString at +8).</summary>
    internal static unsafe List<string> Configuration_GetStrings(CStringList* list)
    {
        List<string> strings = new List<string>();
        if (list == null)
        {
            return strings;
        }
        for (int node = *(int*)((byte*)list + 4); node != 0; node = *(int*)node)
        {
            strings.Add(new string(NativeHeap.Chars(((ATL.CString*)(node + 8))->Handle)));
        }
        return strings;
    }

    /// <summary>The devices placed in the drawings of an open project (by its id); none for an unknown id.</summary>
    internal static unsafe List<IntPtr> Project_GetTopLevelDevices(int projectID)
    {
        HostProject project = HostMainFrame.ProjectById(projectID);
        return project == null ? new List<IntPtr>()
            : project.Drawings.SelectMany(d => d.Root.Sons).Select(d => (IntPtr)NativeHeap.Ptr(d)).ToList();
    }

    /// <summary>The links of an open project (by its id), their ports named and numbered (from 1) on their devices.</summary>
    internal static unsafe List<PortLink> Project_GetLinks(int projectID)
    {
        HostProject project = HostMainFrame.ProjectById(projectID);
        return project == null ? new List<PortLink>() : project.Links.Select(l => new PortLink
        {
            FromDevice = (IntPtr)NativeHeap.Ptr(l.From.Device),
            FromPort = l.From.Name,
            FromPortNumber = l.From.Device.Ports.IndexOf(l.From) + 1,
            ToDevice = (IntPtr)NativeHeap.Ptr(l.To.Device),
            ToPort = l.To.Name,
            ToPortNumber = l.To.Device.Ports.IndexOf(l.To) + 1
        }).ToList();
    }

    internal static unsafe ProductTreeMap* ProductTreeMap_Create()
    {
        return (ProductTreeMap*)NativeHeap.Ptr(new Dictionary<IntPtr, object>());
    }

    internal static unsafe void ProductTreeMap_Set(ProductTreeMap* map, NreDevice* device, object item)
    {
        Dictionary<IntPtr, object> items = NativeHeap.Get<Dictionary<IntPtr, object>>(map);
        if (items != null)
        {
            items[(IntPtr)device] = item;
        }
    }

    internal static unsafe object ProductTreeMap_Get(ProductTreeMap* map, NreDevice* device)
    {
        Dictionary<IntPtr, object> items = NativeHeap.Get<Dictionary<IntPtr, object>>(map);
        object item;
        return items != null && items.TryGetValue((IntPtr)device, out item) ? item : null;
    }
}
