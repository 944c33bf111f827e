// Stands in for the native half of BribeTia (061) that its managed half calls back: reading the
// host's lists handed over as GCHandles (a list of devices, the map from a CCW line id to the device
// made from it), and the host's CCW helper making a device of a library product in the drawing
// shown, as it does for each configuration it imports. Compiled into 061.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Host;

/// <summary>Holds a GCHandle (as IntPtr) whose target maps a CCW line id to the NreAPI device made from it.</summary>
public struct IdToNreDeviceMap { public IntPtr Handle; }

internal static unsafe partial class Module1
{
    private static object Target(IntPtr handle)
    {
        return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
    }

    /// <summary>The devices of a host list; null for no list.</summary>
    internal static List<NreAPI.Device> DeviceList(ElterixDeviceList* devList)
    {
        return devList == null ? null : Target(devList->Handle) as List<NreAPI.Device>;
    }

    internal static Dictionary<string, NreAPI.Device> IdToDeviceMap(IdToNreDeviceMap* map)
    {
        return map == null ? null : Target(map->Handle) as Dictionary<string, NreAPI.Device>;
    }

    /// <summary>A new device of the product (by catalog number or name) placed in the drawing shown; null when the library lacks it.</summary>
    internal static void* CreateDeviceInActiveDrawing(string partNumber)
    {
        HostProject project = NativeHost.Project;
        HostMainFrame frame = HostMainFrame.Current;
        HostDrawing drawing = frame == null ? null : frame.ActiveDrawing;
        LibraryEntry entry = project == null || string.IsNullOrEmpty(partNumber) ? null : project.Library.Find(partNumber);
        if (drawing == null || entry == null) return null;
        return NativeHeap.Ptr(drawing.Root.Attach(entry));
    }
}
