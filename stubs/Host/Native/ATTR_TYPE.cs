// Stands in for the native host's ATTR_TYPE: the value type of an attribute in the engine.
public enum ATTR_TYPE
{
    ATTR_STRING = 0,
    ATTR_INT = 1,
    ATTR_FLOAT = 2,
    ATTR_BOOL = 3
}
