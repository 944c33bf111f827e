// Stands in for the host's GField, a field (table, drop-down, date, note) of a form. A pointer to it
// names the Host.HostField.
public struct GField
{
}
