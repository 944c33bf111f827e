// Stands in for the native host's CPortConfig: the settings of a port (a Host.HostPortConfig).
// The wrappers edit the port's settings in place; Apply marks the port's device as changed.
using Host;

public unsafe struct CPortConfig
{
    private HostPortConfig Self
    {
        get { fixed (CPortConfig* p = &this) return NativeHeap.Get<HostPortConfig>(p); }
    }

    public CGeneralPortConfig* get_General() { return (CGeneralPortConfig*)NativeHeap.Ptr(Self); }
    public IIPvContaner* get_IPv4() { HostPortConfig c = Self; return c == null ? null : IIPvContaner.Of(c.IPv4); }
    public IIPvContaner* get_IPv6() { HostPortConfig c = Self; return c == null ? null : IIPvContaner.Of(c.IPv6); }
    public CVlanContaner* get_Vlans() { HostPortConfig c = Self; return c == null ? null : (CVlanContaner*)NativeHeap.Ptr(c.Vlans); }
    public bool get_IsDuty() { HostPortConfig c = Self; return c != null && c.Port.Link != null; }

    public bool CopyFrom(CPortConfig* other)
    {
        HostPortConfig c = Self, o = NativeHeap.Get<HostPortConfig>(other);
        if (c == null || o == null) return false;
        c.CopyFrom(o);
        return true;
    }

    /// <summary>The port's settings as held by the host are read in again.</summary>
    public bool Load() { return Self != null; }

    /// <summary>The settings are the port's own: nothing is left to write back.</summary>
    public bool Apply() { HostPortConfig c = Self; if (c != null) c.Port.Device.Modified = true; return c != null; }

    /// <summary>Takes the port out of its aggregation group.</summary>
    public bool Separate()
    {
        HostPortConfig c = Self;
        if (c == null || c.AggregateGroup.Length == 0) return false;
        c.AggregateGroup = "";
        return true;
    }
}
