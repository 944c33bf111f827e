// Stands in for the native host's serializable value holder "jf": one int the archive stores.
public struct jf
{
    public int m_vtbl;
    public int m_pVars;
}
