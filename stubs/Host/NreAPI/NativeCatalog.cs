// Stands in for the native engine functions behind NreAPI's catalogue members (Device's product
// data and option classes, SearchComponentHelper, Option, and what a rule run reports beside its
// title): worked on the host stand-in's devices, its device library and its catalogue
// (Host.DeviceCatalog). Compiled into 153.
//
// An item's path: a device configured inside another is offered there by an option class of its
// parent's product; its path is the ids from the root device's product down to that option class
// (root product, option class, product, option class, ...). A device placed in a drawing has none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Host;

internal static unsafe class NativeCatalog
{
    /// <summary>A message for the user: the host shows it on its console and in its log.</summary>
    public static void Host_UserMessage(string message)
    {
        System.Console.WriteLine("Message: " + message);
        Host.NativeHost.Log("Message: " + message);
    }

    internal const string OptionClassPlatform = "OPTION CLASS";

    private static HostDevice Dev(void* p)
    {
        return NativeHeap.Get<HostDevice>(p);
    }

    private static DeviceLibrary Library
    {
        get { return NativeHost.Project == null ? null : NativeHost.Project.Library; }
    }

    private static NXICollection* Wrap(IEnumerable<HostDevice> devices)
    {
        return (NXICollection*)NativeHeap.Ptr(new HostCollection(devices.Cast<object>()));
    }

    private static string Text(object value)
    {
        return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static bool IsDevice(HostDevice d)
    {
        return d != null && d.Entry != null && d.IsKindOf(HostClass.NreDevice);
    }

    private static HostDevice PhysicalParent(HostDevice d)
    {
        return DeviceCatalog.PhysicalParent(d);
    }

    // ---- products

    internal static bool IsOptionClass(HostDevice d)
    {
        return d != null && d.Entry != null && Text(DeviceCatalog.Property(d.Entry, "PlatformType")) == OptionClassPlatform;
    }

    /// <summary>An end-of-life product: its catalogue property EOL is 1.</summary>
    internal static bool IsEOL(LibraryEntry entry)
    {
        return entry != null && Text(DeviceCatalog.Property(entry, "EOL")) == "1";
    }

    internal static bool IsEOL(void* device)
    {
        HostDevice d = Dev(device);
        return d != null && IsEOL(d.Entry);
    }

    /// <summary>A product the engine leaves out of proposals: unknown to the library, or end of life.</summary>
    internal static bool ShouldBeIgnored(int productId)
    {
        DeviceLibrary library = Library;
        LibraryEntry entry = library == null ? null : library.Find(productId);
        return entry == null || IsEOL(entry);
    }

    /// <summary>
    /// The named properties of a product, as text: a name "Prefix:X" asks for every property whose
    /// name starts with X. Null when the library has no such product.
    /// </summary>
    internal static Dictionary<string, string> GetProductProperties(IEnumerable<string> names, int productId)
    {
        DeviceLibrary library = Library;
        HostDevice d = library == null ? null : library.DeviceOf(library.Find(productId));
        if (d == null || names == null) return null;
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (string name in names)
        {
            if (name == null) continue;
            IEnumerable<HostProperty> found = name.StartsWith("Prefix:")
                ? d.Properties.Where(p => p.Name.StartsWith(name.Substring(7), StringComparison.Ordinal))
                : d.Properties.Where(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Take(1);
            foreach (HostProperty p in found)
                if (p.Value != null) result[p.Name] = Text(p.Value);
        }
        return result;
    }

    // ---- the device tree

    /// <summary>The sons of a device; with bVisibleOnly, those not hidden.</summary>
    internal static NXICollection* GetPhysicalSons(NreDevice* device, bool bVisibleOnly)
    {
        HostDevice d = Dev(device);
        return d == null ? null : Wrap(d.Sons.Where(s => IsDevice(s) && !(bVisibleOnly && s.State == 2)));
    }

    /// <summary>The first son named so, searched on this level only.</summary>
    internal static NreDevice* OneLevelFind(NreDevice* device, string name)
    {
        HostDevice d = Dev(device);
        if (d == null || name == null) return null;
        return (NreDevice*)NativeHeap.Ptr(d.Sons.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>The place of a device among its parent's sons, from 1; 0 for one placed in a drawing.</summary>
    internal static int GetSlot(NreDevice* device)
    {
        HostDevice d = Dev(device);
        HostDevice parent = PhysicalParent(d);
        return parent == null ? 0 : parent.Sons.IndexOf(d) + 1;
    }

    internal static void AddRelation(NreDevice* device, string relationName, NreDevice* related)
    {
        HostDevice d = Dev(device), r = Dev(related);
        if (d == null || r == null || string.IsNullOrEmpty(relationName)) return;
        List<HostDevice> list;
        if (!d.Relations.TryGetValue(relationName, out list)) d.Relations[relationName] = list = new List<HostDevice>();
        if (!list.Contains(r)) list.Add(r);
        d.Modified = true;
    }

    internal static void RemoveRelation(NreDevice* device, string relationName)
    {
        HostDevice d = Dev(device);
        if (d != null && relationName != null && d.Relations.Remove(relationName)) d.Modified = true;
    }

    // ---- option classes and item paths

    private static List<int> PathInside(HostDevice parent)
    {
        return DeviceCatalog.PathInside(parent);
    }

    internal static List<int> ItemPath(HostDevice d)
    {
        return DeviceCatalog.ItemPath(d);
    }

    internal static string GetItemPath(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null ? null : string.Join(":", ItemPath(d));
    }

    /// <summary>
    /// The library devices offered for a device's product: its option classes, or with bComponents
    /// the products they offer (an option class offers its own products either way). The filter
    /// EXCLUDE_REQUIREMENTS leaves out requirement items.
    /// </summary>
    internal static NXICollection* GetOptionalDevices(void* device, string filter, bool bComponents)
    {
        HostDevice d = Dev(device);
        DeviceLibrary library = Library;
        if (d == null || library == null) return null;
        List<LibraryEntry> items;
        if (IsOptionClass(d))
            items = DeviceCatalog.ComponentsOf(d.Entry, library);
        else
        {
            List<HostOptionClass> ocs = DeviceCatalog.OptionClassesOf(d.Entry, library);
            items = bComponents ? ocs.SelectMany(oc => oc.Components).ToList() : ocs.Select(oc => oc.OptionClass).ToList();
        }
        if (filter == "EXCLUDE_REQUIREMENTS")
            items = items.Where(e => Text(DeviceCatalog.Property(e, "PlatformType")) != "REQUIREMENT").ToList();
        return Wrap(items.Distinct().Select(e => library.DeviceOf(e)));
    }

    /// <summary>
    /// A component offered by an option class (found in the device's catalogue, and deeper in the
    /// catalogue of what its option classes offer when recursive): its product and path.
    /// </summary>
    internal class OptionNode
    {
        public int ID;
        public List<int> Path;
    }

    internal static List<OptionNode> SearchOptions(NreDevice* device, Dictionary<string, string> criteria, bool bRecursive)
    {
        HostDevice d = Dev(device);
        List<OptionNode> nodes = new List<OptionNode>();
        if (d != null && Library != null) CollectOptions(d.Entry, PathInside(d), criteria, bRecursive, nodes, 0);
        return nodes;
    }

    private static void CollectOptions(LibraryEntry product, List<int> prefix, Dictionary<string, string> criteria, bool bRecursive, List<OptionNode> nodes, int depth)
    {
        foreach (HostOptionClass oc in DeviceCatalog.OptionClassesOf(product, Library))
        {
            List<int> path = new List<int>(prefix) { oc.OptionClass.ProductId };
            foreach (LibraryEntry c in oc.Components)
            {
                if (Matches(c, oc.OptionClass, criteria))
                    nodes.Add(new OptionNode { ID = c.ProductId, Path = path });
                if (bRecursive && depth < 8)
                    CollectOptions(c, new List<int>(path) { c.ProductId }, criteria, true, nodes, depth + 1);
            }
        }
    }

    /// <summary>
    /// Criteria: the product's property propName (equal to propVal when given) and its option
    /// class's property ocpropName (equal to ocpropVal when given); a missing name is no filter.
    /// </summary>
    private static bool Matches(LibraryEntry product, LibraryEntry optionClass, Dictionary<string, string> criteria)
    {
        if (criteria == null) return true;
        return MatchesProperty(product, criteria, "propName", "propVal") && MatchesProperty(optionClass, criteria, "ocpropName", "ocpropVal");
    }

    private static bool MatchesProperty(LibraryEntry entry, Dictionary<string, string> criteria, string nameKey, string valueKey)
    {
        string name, value;
        if (!criteria.TryGetValue(nameKey, out name) || string.IsNullOrEmpty(name)) return true;
        string actual = entry == null ? null : Text(DeviceCatalog.Property(entry, name));
        if (actual == null) return false;
        return !criteria.TryGetValue(valueKey, out value) || value == null || actual == value;
    }

    private static IEnumerable<HostDevice> Below(HostDevice d)
    {
        return d.GetSons(true).Where(IsDevice);
    }

    /// <summary>The devices below one that were configured along the given path.</summary>
    internal static NXICollection* SearchComponents(NreDevice* device, IEnumerable<int> itemPath)
    {
        HostDevice d = Dev(device);
        if (d == null) return null;
        string path = itemPath == null ? "" : string.Join(":", itemPath);
        return Wrap(Below(d).Where(s => string.Join(":", ItemPath(s)) == path));
    }

    /// <summary>The devices below one whose product and option class meet the criteria.</summary>
    internal static NXICollection* SearchComponentsByCriteria(NreDevice* device, Dictionary<string, string> criteria)
    {
        HostDevice d = Dev(device);
        if (d == null) return null;
        return Wrap(Below(d).Where(s =>
        {
            HostOptionClass oc = DeviceCatalog.OptionClassOffering(s.Parent.Entry, s.Entry, Library);
            return oc != null && Matches(s.Entry, oc.OptionClass, criteria);
        }));
    }

    /// <summary>
    /// Where a product of the path goes when it is proposed for the device: null when the path's
    /// option class belongs to the device itself; otherwise the device below it made from the
    /// product owning that option class (attachTo), or, when there is none, that product, to be
    /// added first.
    /// </summary>
    internal static bool GetQuantityParent(NreDevice* device, int productId, IEnumerable<int> itemPath, out NreDevice* attachTo, out int parentProductId)
    {
        attachTo = null;
        parentProductId = 0;
        HostDevice d = Dev(device);
        List<int> path = itemPath == null ? new List<int>() : itemPath.ToList();
        if (d == null || path.Count < 2) return false;
        int owner = path[path.Count - 2];
        if (owner == d.ProductId) return false;
        HostDevice parent = Below(d).FirstOrDefault(s => s.ProductId == owner);
        if (parent != null) attachTo = (NreDevice*)NativeHeap.Ptr(parent);
        else parentProductId = owner;
        return true;
    }

    /// <summary>
    /// Devices configured in an option class of a device that is itself inside another and whose
    /// quantity is above 1: the engine cannot tell which of the parent's units they belong to.
    /// </summary>
    internal static NXICollection* CollectSecondLevelUnderQuantity(NreDevice* device)
    {
        HostDevice d = Dev(device);
        if (d == null) return null;
        return Wrap(Below(d).Where(s =>
        {
            HostDevice parent = PhysicalParent(s);
            return parent != null && parent != d && Quantity(parent) > 1
                && DeviceCatalog.OptionClassOffering(parent.Entry, s.Entry, Library) != null;
        }));
    }

    private static double Quantity(HostDevice d)
    {
        object q = d.GetProperty(HostProperty.QuantityId);
        return q == null ? 1.0 : Convert.ToDouble(q, CultureInfo.InvariantCulture);
    }

    // ---- what a rule run reports

    private static HostRuleRuntime Run(IntPtr runtime)
    {
        return NativeHeap.Get<HostRuleRuntime>((void*)runtime);
    }

    internal static void Runtime_SetErrorMessage(IntPtr runtime, string message)
    {
        HostRuleRuntime r = Run(runtime);
        if (r != null) r.ErrorMessage = message;
    }

    internal static void Runtime_SetFailedQuantity(IntPtr runtime, bool addList, int quantity)
    {
        HostRuleRuntime r = Run(runtime);
        if (r == null) return;
        if (addList) r.FailedQtyForAddList = quantity;
        else r.FailedQtyForRemoveList = quantity;
    }

    internal static IntPtr Runtime_GetCurrentDevice(IntPtr runtime)
    {
        HostRuleRuntime r = Run(runtime);
        return r == null ? IntPtr.Zero : (IntPtr)NativeHeap.Ptr(r.CurrentDevice ?? r.Device);
    }

    // ---- options (ElterixAction)

    private static HostAction Action(void* action)
    {
        return NativeHeap.Get<HostAction>(action);
    }

    internal static NreLibraryDeviceBase* Option_GetItem(ElterixAction* action)
    {
        HostAction a = Action(action);
        DeviceLibrary library = Library;
        return a == null || library == null ? null : (NreLibraryDeviceBase*)NativeHeap.Ptr(library.DeviceOf(a.Item));
    }

    internal static NreDevice* Option_GetParent(ElterixAction* action)
    {
        HostAction a = Action(action);
        return a == null ? null : (NreDevice*)NativeHeap.Ptr(a.Parent);
    }

    internal static List<int> Option_GetItemPath(ElterixAction* action)
    {
        HostAction a = Action(action);
        return a == null ? null : a.ItemPath;
    }

    internal static void Option_AddFailedRule(ElterixAction* action, string ruleName)
    {
        HostAction a = Action(action);
        if (a != null && !a.FailedRules.Contains(ruleName)) a.FailedRules.Add(ruleName);
    }

    internal static List<string> Option_GetErrors(ElterixAction* action)
    {
        HostAction a = Action(action);
        return a == null ? null : a.Errors;
    }

    internal static void Option_SetErrors(ElterixAction* action, List<string> errors)
    {
        HostAction a = Action(action);
        if (a != null) a.Errors = errors ?? new List<string>();
    }
}
