using System;
using System.Runtime.Serialization;
using com.soldetro.drawing;
using com.soldetro.graph;

namespace com.soldetro.common
{
    /// <summary>
    /// A node of a constraint graph. Its type tells which side of a drawing
    /// node it represents; free nodes (type 0) represent no drawing node.
    /// </summary>
    [Serializable]
    public class ConstraintNode : TSNode
    {
        /// <summary>
        /// 0 means free; 1 to 4 name the left, right, top and bottom sides.
        /// </summary>
        private int type;

        private TSDNode drawingNode;

        /// <summary>
        /// Returns the drawing node that this node represents. Only free nodes
        /// (nodes that have a type of 0) have no drawing node.
        /// @return     the drawing node this node represents
        /// </summary>
        public virtual TSDNode GetDrawingNode()
        {
            return drawingNode;
        }

        public override int getType()
        {
            return type;
        }

        /// <summary>
        /// Whether this node is free, that is, represents no drawing node.
        /// 
        /// @return true if node is free; false otherwise
        /// </summary>
        public virtual bool IsFree()
        {
            // Freedom is decided by the type alone, not by the drawing node, so a typed node whose
            // drawing node is null still does not count as free.
            return type == 0;
        }

        /// <summary>
        /// Constructs a free constraint node.
        /// </summary>
        public ConstraintNode()
        {
            // A new node starts free, and the graph's side getters then set both its type and its
            // drawing node.
            type = 0;
            drawingNode = null;
        }

        /// <summary>
        /// Sets the node type.
        /// 
        /// @param type the node type
        /// </summary>
        public virtual void SetNodeType(int type)
        {
            this.type = type;
        }

        /// <summary>
        /// Sets the drawing node this node represents.
        /// 
        /// @param tsdn the drawing node this node represents
        /// </summary>
        public virtual void SetDrawingNode(TSDNode tsdn)
        {
            drawingNode = tsdn;
        }

        protected ConstraintNode(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Indicates that this node represents the left side of a node.
        /// </summary>
        public const int LeftType = 1;

        /// <summary>
        /// Indicates that this node represents the right side of a node.
        /// </summary>
        public const int RightType = 2;

        /// <summary>
        /// Indicates that this node represents the top side of a node.
        /// </summary>
        public const int TopType = 3;

        /// <summary>
        /// Indicates that this node represents the bottom side of a node.
        /// </summary>
        public const int BottomType = 4;

        /// <summary>
        /// Indicates that this is a free node, not associated with a drawing
        /// node.
        /// </summary>
        public const int UnassignedType = 0;
    }
}
