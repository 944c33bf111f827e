// Stands in for the host's CBaseObjectPtrList, a list of pointers to project objects: its count and
// a block of pointers in host memory. A POSITION is the address of the next pointer to give.
using ElterixAPI;

public unsafe struct CBaseObjectPtrList
{
    public int m_nCount;
    public NXIBaseObject** m_pItems;

    public __POSITION* GetHeadPosition()
    {
        return m_nCount > 0 ? (__POSITION*)m_pItems : null;
    }

    /// <summary>The item at pos; pos moves on to the next one, or to null after the last.</summary>
    public NXIBaseObject** GetNext(__POSITION** pos)
    {
        NXIBaseObject** item = (NXIBaseObject**)*pos;
        *pos = item + 1 < m_pItems + m_nCount ? (__POSITION*)(item + 1) : null;
        return item;
    }
}
