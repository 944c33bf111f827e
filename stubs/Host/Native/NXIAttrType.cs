// Stands in for the native host's NXIAttrType: the value type of an attribute (as Host.HostAttributeType).
public enum NXIAttrType
{
    STRING_TYPE = 0,
    INT_TYPE = 1,
    FLOAT_TYPE = 2,
    BOOL_TYPE = 3
}
