/*
 * Declares a mapping that stores an int index for each TSEdge and returns it.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface IEdgeIndexMap
{
    void SetEdgeIndex(TSEdge tse, int i);
    int GetEdgeIndex(TSEdge tse);
}

}
