/*
 * Declares a boolean flag that can be set and queried separately for each TSEdge.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface IEdgeFlags
{
    void SetEdgeFlag(TSEdge tse, bool b);
    bool HasEdgeFlag(TSEdge tse);
}

}
