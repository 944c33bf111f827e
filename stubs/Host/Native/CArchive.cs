// Stands in for MFC's CArchive (a serialization stream); bit 1 of m_nMode set means loading.
public struct CArchive
{
    public int m_nMode;
}
