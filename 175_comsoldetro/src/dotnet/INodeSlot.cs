/*
 * Declares a setter and getter pair for a single TSNode held in a slot.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface INodeSlot
{
    void SetSlotNode(TSNode tsn);
    TSNode GetSlotNode();
}

}
