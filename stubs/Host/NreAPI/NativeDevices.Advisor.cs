// Stands in for the native engine's device functions behind NreAPI's Device members that the advisor
// synchroniser (116) calls: a catalogue number's library price, the device's external key, moving a
// device to another drawing, and opening the host's properties and configurator windows.
using System;
using System.Linq;
using Host;
using NreAPI;

internal static unsafe partial class NativeDevices
{
    internal static double GetLibraryPriceByName(string catalogNumber)
    {
        DeviceLibrary library = Library;
        LibraryEntry entry = library == null ? null : library.Find(catalogNumber);
        return entry == null ? 0.0 : entry.Price;
    }

    /// <summary>The key the design database keeps for the device, made once and saved with it.</summary>
    internal static string GetExternalKey(NreDevice* device)
    {
        HostDevice d = Dev(device);
        if (d == null) return string.Empty;
        HostAttribute key = d.FindAttribute(".ExternalKey");
        return key != null ? key.Value : d.AddAttribute(".ExternalKey", Guid.NewGuid().ToString("B")).Value;
    }

    /// <summary>Moves a placed device onto the drawing of that full path ("A\B": the last name counts).</summary>
    internal static bool SetNewDrawing(NreDevice* device, string drawingFullPath)
    {
        HostDevice d = Dev(device);
        string name = drawingFullPath.Split('\\').Last();
        HostDrawing drawing = d == null || d.Project == null ? null : d.Project.Drawings.FirstOrDefault(
            g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
        if (drawing == null || d.Parent == null) return false;
        if (d.Parent != drawing.Root)
        {
            d.Parent.Sons.Remove(d);
            d.Parent.Modified = true;
            d.Parent = drawing.Root;
            drawing.Root.Sons.Add(d);
        }
        d.AddAttribute(".DrawingFullPath", drawingFullPath);
        d.Modified = true;
        return true;
    }

    /// <summary>The host's device windows only draw: the stand-in notes the request in the host log.</summary>
    internal static void OpenDeviceWindow(NreDevice* device, string window, IntPtr owner)
    {
        HostDevice d = Dev(device);
        if (d != null) NativeHost.Log("Host: " + window + " opened on " + d.Name);
    }
}
