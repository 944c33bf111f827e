/*
 * Declares a mapping that stores an int index for each TSNode and returns it.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface INodeIndexMap
{
    void SetNodeIndex(TSNode tsn, int i);
    int GetNodeIndex(TSNode tsn);
}

}
