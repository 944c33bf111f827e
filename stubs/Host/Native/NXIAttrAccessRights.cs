// Stands in for the native host's NXIAttrAccessRights: whether the GUI may change an attribute.
public enum NXIAttrAccessRights
{
    READ_WRITE = 0,
    READ_ONLY = 1
}
