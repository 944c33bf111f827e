// Stands in for the native host's serializable value holder "ja": one int the archive stores.
public struct ja
{
    public int m_vtbl;
    public int m_pVars;
}
