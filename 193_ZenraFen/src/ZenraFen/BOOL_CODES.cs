namespace ZenraFen
{
    /// <summary>
    /// The native host's BOOL values, as passed in and out of the int arguments of AcrobatWrapper.
    /// </summary>
    public enum BOOL_CODES
    {
        BC_FALSE = 0,
        BC_TRUE = 1
    }
}
