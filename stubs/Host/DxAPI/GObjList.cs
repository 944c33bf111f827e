// Stands in for the host's GObjList, one list (layer) of the graphical objects of a drawing: its
// count and a block of pointers in host memory, each naming a host object (see Host.NativeHeap).
using Host;

public unsafe struct GObjList
{
    public int m_nCount;
    public void** m_pItems;

    public static GObjList* Make(object[] items)
    {
        GObjList* list = (GObjList*)NativeHeap.Alloc((uint)sizeof(GObjList));
        list->m_nCount = items.Length;
        list->m_pItems = (void**)NativeHeap.Alloc((uint)(items.Length * sizeof(void*)));
        for (int i = 0; i < items.Length; i++) list->m_pItems[i] = DxClasses.Of(items[i]);
        return list;
    }
}
