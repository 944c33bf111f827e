/*
 * Declares a setter and getter pair for one held TSNode.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface INodeSlotHolder
{
    void SetHeldNode(TSNode tsn);
    TSNode GetHeldNode();
}

}
