// Stands in for the native host's MFC CArray<int> instance "jo": data, size, capacity, growth.
public unsafe struct jo
{
    public int m_vtbl;
    public int* m_pData;
    public int m_nSize;
    public int m_nMaxSize;
    public int m_nGrowBy;
}
