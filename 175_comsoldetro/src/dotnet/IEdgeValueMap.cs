/*
 * Declares a mapping that stores an int value for each TSEdge and returns it.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface IEdgeValueMap
{
    void SetEdgeValue(TSEdge tse, int i);
    int GetEdgeValue(TSEdge tse);
}

}
