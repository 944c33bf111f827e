/*
 * Declares a mapping that stores an int rank for each TSNode and returns it.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface INodeRankMap
{
    void SetNodeRank(TSNode tsn, int i);
    int GetNodeRank(TSNode tsn);
}

}
