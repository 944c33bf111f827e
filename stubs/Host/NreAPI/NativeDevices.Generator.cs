// Stands in for the native engine's function behind NreAPI's Device.CreateConfiguration that the
// configuration service's device generator (081) calls: a device of the open project's library made
// in the project (it gets an index, so the engine and the CCW sync find it by index) but placed in
// none of its drawings, as the engine's working copy of a configuration. Compiled into 153.
using System;
using System.Globalization;
using Host;
using NreAPI;

internal static unsafe partial class NativeDevices
{
    internal static NreDevice* CreateConfiguration(object productIDOrName)
    {
        HostProject project = NativeHost.Project;
        DeviceLibrary library = project == null ? null : project.Library;
        LibraryEntry entry = library == null || productIDOrName == null ? null
            : productIDOrName is int ? library.Find((int)productIDOrName) : library.Find(Convert.ToString(productIDOrName, CultureInfo.InvariantCulture));
        if (entry == null)
        {
            return null;
        }
        // The holder stands for "no drawing": it is in no drawing and has no index of its own.
        HostDevice holder = new HostDevice(project, null);
        return (NreDevice*)NativeHeap.Ptr(holder.Attach(entry));
    }
}
