// Stands in for the native host's serializable value holder "jc": one int the archive stores.
public struct jc
{
    public int m_vtbl;
    public int m_pVars;
}
