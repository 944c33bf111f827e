// Stands in for MFC's CMapStringToString (a map of strings); m_nCount is its size.
public struct CMapStringToString
{
    public int m_nCount;
}
