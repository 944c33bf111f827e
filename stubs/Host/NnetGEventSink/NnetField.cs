// Stands in for the host's NnetField, the field a form's event sink was made for. A pointer to it names
// the Host.HostField.
public struct NnetField
{
}
