// Stands in for the host's project tree pane (favourites). A pointer to it names the Host.HostFavorites.
// The struct itself holds nothing; the host stand-in gives its pointer meaning (see Host.NativeHeap).
public struct GProjectTree
{
}
