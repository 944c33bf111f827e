// Stands in for the host's CDeviceIdList, a list of device indexes: its count and a block of ints in
// host memory. A POSITION is the address of the next index to give.
public unsafe struct CDeviceIdList
{
    public int m_nCount;
    public int* m_pItems;

    public __POSITION* GetHeadPosition()
    {
        return m_nCount > 0 ? (__POSITION*)m_pItems : null;
    }

    public int* GetNext(__POSITION** pos)
    {
        int* item = (int*)*pos;
        *pos = item + 1 < m_pItems + m_nCount ? (__POSITION*)(item + 1) : null;
        return item;
    }
}
