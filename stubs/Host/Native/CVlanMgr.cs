// Stands in for the native host's CVlanMgr: the VLANs of a project (a Host.HostVlanManager).
using Host;

public unsafe struct CVlanMgr
{
    private HostVlanManager Self
    {
        get { fixed (CVlanMgr* p = &this) return NativeHeap.Get<HostVlanManager>(p); }
    }

    public static bool IsReservedVlanId(int id) { return HostVlanManager.IsReserved(id); }
    public void ClearAll() { HostVlanManager m = Self; if (m != null) m.Vlans.Clear(); }
    public int get_FreeVlanId() { HostVlanManager m = Self; return m == null ? -1 : m.FreeId; }
    public bool get_IsFull() { HostVlanManager m = Self; return m == null || m.IsFull; }
    public int get_Count() { HostVlanManager m = Self; return m == null ? 0 : m.Vlans.Count; }

    public NreVlan* get_Item(int index)
    {
        HostVlanManager m = Self;
        return m == null || index < 0 || index >= m.Vlans.Count ? null : (NreVlan*)NativeHeap.Ptr(m.Vlans[index]);
    }

    public NreVlan* Add(int id, char* label)
    {
        HostVlanManager m = Self;
        return m == null ? null : (NreVlan*)NativeHeap.Ptr(m.Add(id, new string(label)));
    }
}
