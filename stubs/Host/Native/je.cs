// Stands in for the native host's serializable value holder "je": one int the archive stores.
public struct je
{
    public int m_vtbl;
    public int m_pVars;
}
