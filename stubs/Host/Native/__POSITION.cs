// Stands in for MFC's POSITION (__POSITION*): a position in a CList, that is, a pointer to a node.
public struct __POSITION
{
}
