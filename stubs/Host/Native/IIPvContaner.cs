// Stands in for the native host's IIPvContaner: the IP addresses of a port for one family. It is the
// interface that sits 40 bytes into the container object (CIPv6Contaner and its IPv4 sibling).
using Host;

public unsafe struct IIPvContaner
{
    public const int OffsetInContainer = 40;

    private HostIpContainer Self
    {
        get { fixed (IIPvContaner* p = &this) return NativeHeap.Get<HostIpContainer>((byte*)p - OffsetInContainer); }
    }

    /// <summary>The interface of a host container (its object's block, 40 bytes in).</summary>
    public static IIPvContaner* Of(HostIpContainer container)
    {
        return container == null ? null : (IIPvContaner*)((byte*)NativeHeap.Ptr(container, 64) + OffsetInContainer);
    }

    public bool get_DHCP() { HostIpContainer c = Self; return c != null && c.Dhcp; }
    public void put_DHCP(bool value) { HostIpContainer c = Self; if (c != null) c.Dhcp = value; }
    public bool get_IsFull() { HostIpContainer c = Self; return c == null || c.IsFull; }
    public int get_Count() { HostIpContainer c = Self; return c == null ? 0 : c.Addresses.Count; }

    public IAddress* get_Item(int index)
    {
        HostIpContainer c = Self;
        return c == null || index < 0 || index >= c.Addresses.Count ? null : (IAddress*)NativeHeap.Ptr(c.Addresses[index]);
    }

    /// <summary>Adds an address; null when the container is full or the address empty.</summary>
    public IAddress* Add(char* address, int prefix)
    {
        HostIpContainer c = Self;
        return c == null ? null : (IAddress*)NativeHeap.Ptr(c.Add(new string(address), prefix));
    }

    public bool Remove(IAddress* address)
    {
        HostIpContainer c = Self;
        HostAddress a = NativeHeap.Get<HostAddress>(address);
        return c != null && a != null && c.Addresses.Remove(a);
    }

    public void RemoveAll() { HostIpContainer c = Self; if (c != null) c.Addresses.Clear(); }

    public CIPAddressValidator* get_Validator()
    {
        HostIpContainer c = Self;
        return c == null ? null : (CIPAddressValidator*)NativeHeap.Ptr(c);
    }
}
