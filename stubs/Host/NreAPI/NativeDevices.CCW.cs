// Stands in for the native engine's device functions behind NreAPI's Device members that the CCW
// mediator (020) calls: typed attributes and removing them, the attributes kept over a CCW sync, the
// system-selected flag, the device's project, its library price, and whether a product is offered
// inside another one (the device library's option classes).
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using NreAPI;

internal static unsafe partial class NativeDevices
{
    internal static bool SetAttributeValueEx(NreDevice* device, int type, string group, string name, string value)
    {
        HostDevice d = Dev(device);
        if (d == null || string.IsNullOrEmpty(name)) return false;
        d.AddAttribute(string.IsNullOrEmpty(group) ? name : group + "/" + name, value, (HostAttributeType)type).Type = (HostAttributeType)type;
        return true;
    }

    /// <summary>Removes the attribute of that name, or every attribute of the group of that name.</summary>
    internal static bool RemoveAttribute(NreDevice* device, string name)
    {
        HostDevice d = Dev(device);
        if (d == null || string.IsNullOrEmpty(name)) return false;
        return d.Attributes.RemoveAll(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)
            || a.Name.StartsWith(name + "/", StringComparison.OrdinalIgnoreCase)) > 0;
    }

    /// <summary>The user's own attributes (saved ones whose name is not hidden with a leading '.').</summary>
    internal static Dictionary<string, string> GetAttributesToRestoreInCCWSync(NreDevice* device)
    {
        HostDevice d = Dev(device);
        if (d == null) return null;
        var ret = new Dictionary<string, string>();
        foreach (HostAttribute a in d.Attributes.Where(a => !a.Transient && !a.ReadOnly && !a.Name.StartsWith(".")))
            ret[a.Name] = a.Value;
        return ret;
    }

    internal static void SetIsSystemSelected(NreDevice* device, bool flag)
    {
        HostDevice d = Dev(device);
        if (d != null) d.SystemSelected = flag;
    }

    internal static string GetProjectName(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null || d.Project == null ? null : d.Project.Name;
    }

    internal static double GetLibraryPrice(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null || d.Entry == null ? 0.0 : d.Entry.Price;
    }

    /// <summary>Whether the child product is offered in one of the parent product's option classes.</summary>
    internal static bool IsPhysicalChild(string parentPart, string childPart)
    {
        DeviceLibrary library = DeviceLibrary.LoadDefault();
        LibraryEntry parent = library.Find(parentPart);
        if (parent == null || string.IsNullOrEmpty(childPart)) return false;
        return DeviceCatalog.OptionClassesOf(parent, library)
            .Any(oc => oc.Components.Any(c => string.Equals(c.CatalogNumber, childPart, StringComparison.OrdinalIgnoreCase)));
    }
}
