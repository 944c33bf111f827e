// Stands in for the native host's NreVlan: a VLAN of the project (a Host.HostVlan).
using Host;
using psmisc;

public unsafe struct NreVlan
{
    private HostVlan Self
    {
        get { fixed (NreVlan* p = &this) return NativeHeap.Get<HostVlan>(p); }
    }

    public int get_Id() { HostVlan v = Self; return v == null ? 0 : v.Id; }
    public void set_Id(int value) { HostVlan v = Self; if (v != null) v.Id = value; }
    public UString* get_Label() { HostVlan v = Self; return UString.Make(v == null ? "" : v.Label); }
    public void set_Label(char* value) { HostVlan v = Self; if (v != null) v.Label = new string(value); }
    public UString* get_ServiceName() { HostVlan v = Self; return UString.Make(v == null ? "" : v.ServiceName); }
    public void set_ServiceName(char* value) { HostVlan v = Self; if (v != null) v.ServiceName = new string(value); }
    public int get_Color() { HostVlan v = Self; return v == null ? 0 : v.Color; }
    public void set_Color(int value) { HostVlan v = Self; if (v != null) v.Color = value; }
}
