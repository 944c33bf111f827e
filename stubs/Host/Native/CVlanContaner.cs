// Stands in for the native host's CVlanContaner: the VLANs of a port (a Host.HostVlanContainer).
using Host;

public unsafe struct CVlanContaner
{
    public static int GetMaxLimit() { return HostVlanContainer.MaxVlans; }

    public bool get_Trunk()
    {
        fixed (CVlanContaner* p = &this) { HostVlanContainer c = NativeHeap.Get<HostVlanContainer>(p); return c != null && c.Trunk; }
    }

    public void set_Trunk(bool value)
    {
        fixed (CVlanContaner* p = &this) { HostVlanContainer c = NativeHeap.Get<HostVlanContainer>(p); if (c != null) c.Trunk = value; }
    }
}
