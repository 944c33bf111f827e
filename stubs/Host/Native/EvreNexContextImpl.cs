// Stands in for the native per-device context of the managed API (EvreNexContextImpl), which keeps
// the device's table of optional values.
public struct EvreNexContextImpl
{
    public OptionalValuesHolder OptionalValues;
}

/// <summary>Native slot holding a managed DataTable (a gcroot): the index of the table in the host.</summary>
public struct OptionalValuesHolder
{
    public int Table;
}
