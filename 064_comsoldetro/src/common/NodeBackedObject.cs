/*
 * Narrows the owner to a TSNode: the constructor stores the node as owner and GetNode casts it
 * back.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;

namespace com.soldetro.common
{
    public abstract class NodeBackedObject : GraphOwnedObject
    {
        private void SetOwnerNode(TSNode node)
        {
            // Stores the node in the inherited owner field, so toString describes it by name.
            this.owner = node;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal NodeBackedObject(TSNode node, AlgorithmData context)
            : base(context)
        {
            this.SetOwnerNode(node);
        }

        internal virtual TSNode GetNode()
        {
            return (TSNode)this.owner;
        }
    }
}
