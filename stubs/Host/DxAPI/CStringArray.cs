// Stands in for MFC's CStringArray: its size and a block of CStrings in host memory.
public unsafe struct CStringArray
{
    public int m_nSize;
    public CString* m_pData;

    public int GetSize()
    {
        return m_nSize;
    }

    public CString* GetAt(int index)
    {
        if (index < 0 || index >= m_nSize) Module1.AfxThrowInvalidArgException();
        return m_pData + index;
    }
}
