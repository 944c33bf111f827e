/*
 * Declares a setter and getter pair for one current TSNode held by the implementer.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface ICurrentNodeHolder
{
    void SetCurrentNode(TSNode tsn);
    TSNode GetCurrentNode();
}

}
