/*
 * Declares a setter and getter pair for one buffered TSNode.
 */
using com.soldetro.graph;

namespace com.soldetro.dotnet
{
public interface INodeBuffer
{
    void SetBufferNode(TSNode tsn);
    TSNode GetBufferNode();
}

}
