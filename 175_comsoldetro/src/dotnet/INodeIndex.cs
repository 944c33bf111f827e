/*
 * Declares an int index for each node, set and read through SetNodeIndex2 and GetNodeIndex2.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface INodeIndex
{
    void SetNodeIndex2(TSNode tsn, int i);
    int GetNodeIndex2(TSNode tsn);
}

}
