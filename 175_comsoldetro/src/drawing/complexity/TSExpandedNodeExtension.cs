/*
 * Keeps a node's size, original size and shape from before it was expanded, so they can be swapped
 * out and later put back. exchangeContents(false) saves the node's current values and clears its
 * shape, and exchangeContents(true) writes the saved values back. Graph event firing is turned off
 * around each shape change and then set back to its earlier state. The owner is either the
 * expanded node or a graph manager, and getExpandedNode and getOwnerGraphManager resolve it by
 * type.
 */
using System;

using System.Text;

using com.soldetro.drawing.geometry;

using com.soldetro.drawing;

using com.soldetro.graph;

using com.soldetro.util;

using IKVM.Attributes;

namespace com.soldetro.drawing.complexity
{
	using System.Runtime.CompilerServices;

	using System.Runtime.Serialization;

	[Serializable]
	[SourceFile(null)]
	public class TSExpandedNodeExtension : TSObject
	{
		internal TSShape preExpandShape;
		/// <summary>
		/// Holds either the TSDNode or the TSDGraphManager given to the constructor; init clears
		/// it.
		/// </summary>
		private PrinoVanObject owner;
		private TSSize preExpandSize;
		private TSSize preExpandOriginalSize;
		private const long serialVersionUID = 1L;

		public virtual TSSize getPreExpandOriginalSize()
		{
			return preExpandOriginalSize;
		}

		public virtual TSSize getPreExpandSize()
		{
			return preExpandSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void exchangeContents(bool b)
		{
			TSDNode expandedNode = getExpandedNode();
			if (expandedNode != null)
			{
				if (!b)
				{
					// Sizes are copied into the held objects rather than kept as references, so
					// later resizing of the node does not change the saved values.
					preExpandSize.copy(expandedNode.getLocalSize());
					preExpandOriginalSize.copy(expandedNode.getLocalOriginalSize());
					preExpandShape = expandedNode.getShape();
					bool wasFiringEvents = expandedNode.getOwnerGraph().isFiringEvents();
					expandedNode.getOwnerGraph().setFireEvents(false);
					expandedNode.setShape(null);
					// The earlier firing state is restored rather than forced on, so an outer
					// caller that had events off keeps them off.
					expandedNode.getOwnerGraph().setFireEvents(wasFiringEvents);
				}
				else
				{
					// Fresh copies are passed on, so the stored sizes are not handed to the node.
					TSSize size = new TSSize(preExpandSize);
					TSSize originalSize = new TSSize(preExpandOriginalSize);
					expandedNode.setLocalSizeInternal(size.getWidth(), size.getHeight());
					expandedNode.setLocalOriginalSize(originalSize.getWidth(), originalSize.getHeight());
					bool wasFiringEvents = expandedNode.getOwnerGraph().isFiringEvents();
					expandedNode.getOwnerGraph().setFireEvents(false);
					// Shape is set last, after both sizes, again with events off.
					expandedNode.setShape(getPreExpandShape());
					expandedNode.getOwnerGraph().setFireEvents(wasFiringEvents);
				}
			}
		}

		public virtual TSDNode getExpandedNode()
		{
			TSDNode node;
			// Null when the owner is a graph manager or has been cleared by init.
			if (owner != null && owner is TSDNode)
			{
				node = (TSDNode)owner;
			}
			else
			{
				node = null;
			}
			return node;
		}

		public virtual TSShape getPreExpandShape()
		{
			return preExpandShape;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPreExpandOriginalSize(TSSize tss)
		{
			// A null argument is ignored and leaves the stored size unchanged.
			if (tss != null)
			{
				preExpandOriginalSize.copy(tss);
			}
		}

		public virtual void setPreExpandShape(TSShape tss)
		{
			preExpandShape = tss;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPreExpandSize(TSSize tss)
		{
			if (tss != null)
			{
				preExpandSize.copy(tss);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSExpandedNodeExtension(TSDNode tsdn, TSDGraphManager tsdgm)
		{
			if (tsdn != null)
			{
				owner = tsdn;
			}
			else
			{
				// A null node makes the manager the owner.
				owner = tsdgm;
			}
			if (tsdn != null)
			{
				// The saved size and shape fields are filled only when a node is given.
				preExpandSize = new TSSize();
				preExpandSize.copy(tsdn.getLocalSize());
				preExpandOriginalSize = new TSSize();
				preExpandOriginalSize.copy(tsdn.getLocalOriginalSize());
				preExpandShape = tsdn.getShape();
			}
		}

		public virtual void init()
		{
			owner = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSDGraphManager getOwnerGraphManager()
		{
			TSDGraphManager result;
			if (owner != null && owner is TSDGraphManager)
			{
				result = (TSDGraphManager)owner;
			}
			else if (getExpandedNode() != null)
			{
				// For a node owner, the manager is taken from the node.
				result = (TSDGraphManager)getExpandedNode().getOwnerGraphManager();
			}
			else
			{
				result = null;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void copy(object obj)
		{
			TSExpandedNodeExtension other = (TSExpandedNodeExtension)obj;
			// Sizes are copied by value through the setters, while the shape is shared by
			// reference.
			setPreExpandOriginalSize(other.getPreExpandOriginalSize());
			setPreExpandSize(other.getPreExpandSize());
			setPreExpandShape(other.getPreExpandShape());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getAttributeString()
		{
			// Prints both sizes, one per line, separated by TSSystem.eol; the shape is left out.
			return new StringBuilder().Append("\tpreExpandSize = ").Append(getPreExpandSize()).Append(TSSystem.eol).Append("\tpreExpandOriginalSize = ").Append(getPreExpandOriginalSize()).ToString();
		}

		[HideFromJava]
		protected TSExpandedNodeExtension(SerializationInfo e, StreamingContext f) : base(e, f)
		{
		}
	}
}
