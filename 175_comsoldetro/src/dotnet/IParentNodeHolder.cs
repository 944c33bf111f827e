/*
 * Declares a setter and getter pair for one parent TSNode.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface IParentNodeHolder
{
    void SetParentNode(TSNode tsn);
    TSNode GetParentNode();
}

}
