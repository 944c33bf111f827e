// Stands in for the native host's MFC CArray<int>: data, size, capacity, growth.
public unsafe struct IntArray
{
    public int m_vtbl;
    public int* m_pData;
    public int m_nSize;
    public int m_nMaxSize;
    public int m_nGrowBy;
}
