// Stands in for the host's GInst, the graphical instance of a project device on a drawing, and its
// link to the device (its index in the project). A pointer to it names a Host.HostDevice.
using Host;

public struct GInst
{
}

internal static unsafe partial class Module1
{
    internal static int GInst_GetDeviceIndex(GInst* inst)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(inst);
        return d == null ? 0 : d.Index;
    }
}
