// Stands in for the native host's CGeneralPortConfig: the general settings of a port (a
// Host.HostPortConfig): where it is (device, card, slot, interface), duty, switching, aggregation.
using Host;
using psmisc;

public unsafe struct CGeneralPortConfig
{
    private HostPortConfig Self
    {
        get { fixed (CGeneralPortConfig* p = &this) return NativeHeap.Get<HostPortConfig>(p); }
    }

    /// <summary>A port is on duty while a link uses it.</summary>
    public bool get_IsDuty() { HostPortConfig c = Self; return c != null && c.Port.Link != null; }
    public bool get_Aggregated() { HostPortConfig c = Self; return c != null && c.AggregateGroup.Length > 0; }
    public bool get_Switched() { HostPortConfig c = Self; return c != null && c.Switched; }
    public void set_Switched(bool value) { HostPortConfig c = Self; if (c != null) c.Switched = value; }
    public UString* get_AggregateGroup() { HostPortConfig c = Self; return UString.Make(c == null ? "" : c.AggregateGroup); }
    public UString* get_DeviceName() { HostPortConfig c = Self; return UString.Make(c == null ? "" : c.Port.Device.Name); }

    /// <summary>The card is the device the port's device is attached in, when it is one.</summary>
    public UString* get_CardName()
    {
        HostPortConfig c = Self;
        HostDevice parent = c == null ? null : c.Port.Device.Parent;
        return UString.Make(parent == null || parent.Entry == null ? "" : parent.Name);
    }

    public UString* get_Interface() { HostPortConfig c = Self; return UString.Make(c == null ? "" : c.Port.Name); }

    /// <summary>Port names read "slot/.../port": the slot is what comes before the last number.</summary>
    public UString* get_Slot()
    {
        HostPortConfig c = Self;
        string name = c == null ? "" : c.Port.Name;
        int slash = name.LastIndexOf('/');
        return UString.Make(slash < 0 ? "" : name.Substring(0, slash).TrimStart("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".ToCharArray()));
    }

    /// <summary>The port's number: the digits at the end of its name, or its place on the device.</summary>
    public uint get_Port()
    {
        HostPortConfig c = Self;
        if (c == null) return 0;
        string name = c.Port.Name;
        int i = name.Length;
        while (i > 0 && char.IsDigit(name[i - 1])) i--;
        uint n;
        return i < name.Length && uint.TryParse(name.Substring(i), out n) ? n : (uint)(c.Port.Device.Ports.IndexOf(c.Port) + 1);
    }
}
