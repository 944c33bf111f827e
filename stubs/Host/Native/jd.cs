// Stands in for the native host's serializable value holder "jd": one int the archive stores.
public struct jd
{
    public int m_vtbl;
    public int m_pVars;
}
