// Stands in for the native host's NXIBaseObject (ElterixAPI namespace): a property, attribute or other
// engine value a wrapper points at. A pointer to it names a Host object (see NativeHeap).
namespace ElterixAPI
{
    public struct NXIBaseObject
    {
    }
}
