// Stands in for the native host's IAddress: an IP address of a port (a Host.HostAddress).
using Host;
using psmisc;

public unsafe struct IAddress
{
    private HostAddress Self
    {
        get { fixed (IAddress* p = &this) return NativeHeap.Get<HostAddress>(p); }
    }

    public int get_Prefix() { HostAddress a = Self; return a == null ? 0 : a.Prefix; }
    public void set_Prefix(int value) { HostAddress a = Self; if (a != null) a.Prefix = value; }
    public UString* get_Address() { HostAddress a = Self; return UString.Make(a == null ? "" : a.Address); }
    public void set_Address(char* value) { HostAddress a = Self; if (a != null) a.Address = new string(value); }
    public bool get_IsMaster() { HostAddress a = Self; return a != null && a.Master; }
    public int get_MaxPrefix() { HostAddress a = Self; return a == null ? 0 : a.MaxPrefix; }
}
