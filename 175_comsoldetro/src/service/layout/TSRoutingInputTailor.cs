/*
 * Gives typed access to routing options held in TSServiceInputData under string keys. Per-edge,
 * per-node and per-connector values use all:all keys, while spacing, fixed-position, fixed-size
 * and edge-list settings use routing:all keys, on either single nodes or the graph manager
 * returned by getGraphManager. Getters read through the inherited getOptionAs* or getValue
 * helpers, setters write straight to the input data, and only the attachment-side setters check
 * their value first. setAsCurrentOperation records 1001 as the layout service operation.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using com.soldetro.util.option;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.soldetro.service.layout
{
	[SourceFile(null)]
	public class TSRoutingInputTailor : TSGeneralOperationInputTailor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getMovable(TSConnector tsc)
		{
			// RoutingOptionsAdapter.IsConnectorValid returns this flag directly.
			return this.getOptionAsBoolean(tsc, "all:all:connector:movable");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getSourceAttachmentSide(TSDEdge tsde)
		{
			return this.getOptionAsInteger(tsde, "all:all:edge:sourceAttachmentSide");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getTargetAttachmentSide(TSDEdge tsde)
		{
			return this.getOptionAsInteger(tsde, "all:all:edge:targetAttachmentSide");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setMovable(TSConnector tsc, bool flag)
		{
			// Converts the flag to 0 or 1 and back, so the stored boolean equals flag, under the
			// same key getMovable reads.
			int num = (flag ? 1 : 0);
			this.getInputData().setOption(tsc, "all:all:connector:movable", (num == 0 ? false : true));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSRoutingInputTailor(TSServiceInputData data) : base(data)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List getEdgeList()
		{
			// The edge list is one object stored on the graph manager, not a per-edge option.
			object value = this.getValue(this.getGraphManager(), "routing:all:graphManager:edgeList");
			if (value == null)
			{
				// An absent option gives the shared empty list from java.util.Collections, which
				// rejects modification.
				return java.util.Collections.EMPTY_LIST;
			}
			if (!(value is java.util.List))
			{
				// A value of another type is reported through the layout helper's wrong-type
				// exception, naming the option key.
				this.getLayoutHelper().throwWrongTypeException("routing:all:graphManager:edgeList");
			}
			return (java.util.List)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getFixedPosition(TSDNode tsdn)
		{
			// Per-node key, separate from the graph-manager key read by getFixedPositions.
			return this.getOptionAsBoolean(tsdn, "routing:all:node:fixedPosition");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getFixedPositions()
		{
			return this.getOptionAsBoolean(this.getGraphManager(), "routing:all:graphManager:fixedPosition");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getFixedSize(TSDNode tsdn)
		{
			return this.getOptionAsBoolean(tsdn, "routing:all:node:fixedSize");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getFixedSizes()
		{
			return this.getOptionAsBoolean(this.getGraphManager(), "routing:all:graphManager:fixedSize");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getHorizontalSpacingBetweenEdges()
		{
			return this.getOptionAsDouble(this.getGraphManager(), "routing:all:graphManager:horizontalSpacingBetweenEdges");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getHorizontalSpacingBetweenNodes()
		{
			return this.getOptionAsDouble(this.getGraphManager(), "routing:all:graphManager:horizontalSpacingBetweenNodes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getVerticalSpacingBetweenEdges()
		{
			return this.getOptionAsDouble(this.getGraphManager(), "routing:all:graphManager:verticalSpacingBetweenEdges");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getVerticalSpacingBetweenNodes()
		{
			return this.getOptionAsDouble(this.getGraphManager(), "routing:all:graphManager:verticalSpacingBetweenNodes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSourceAttachmentSide(TSDEdge tsde, int i)
		{
			// Validation runs before the write, so an out-of-range side such as 0 or 16 throws and
			// leaves the stored option unchanged.
			this.ValidateAttachmentSide((int)i);
			this.getInputData().setOption(tsde, "all:all:edge:sourceAttachmentSide", new java.lang.Integer((int)i));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTargetAttachmentSide(TSDEdge tsde, int i)
		{
			this.ValidateAttachmentSide((int)i);
			this.getInputData().setOption(tsde, "all:all:edge:targetAttachmentSide", new java.lang.Integer((int)i));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getAttachmentSide(TSDNode tsdn)
		{
			return this.getOptionAsInteger(tsdn, "all:all:node:attachmentSide");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateAttachmentSide(int i)
		{
			// Accepts exactly the integers 1 through 15; 7 passes, while 0, 16 and negatives throw
			// TSServiceException with code 37.
			if (i != 1 && i != 2 && i != 3 && i != 4 && i != 5 && i != 6 && i != 7 && i != 8 && i != 9 && i != 10 && i != 11 && i != 12 && i != 13 && i != 14 && i != 15)
			{
				throw new TSServiceException(37, "Invalid attachment side specified!");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSRoutingInputTailor(TSServiceInputData data, TSDGraphManager manager) : base(data, manager)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setAsCurrentOperation()
		{
			// Records operation code 1001 through the inherited setLayoutServiceOperation.
			this.setLayoutServiceOperation(1001);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setHorizontalSpacingBetweenNodes(double d)
		{
			// Spacing is stored as given with no range check, unlike attachment sides.
			this.getInputData().setOption(this.getGraphManager(), "routing:all:graphManager:horizontalSpacingBetweenNodes", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setVerticalSpacingBetweenNodes(double d)
		{
			this.getInputData().setOption(this.getGraphManager(), "routing:all:graphManager:verticalSpacingBetweenNodes", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setHorizontalSpacingBetweenEdges(double d)
		{
			this.getInputData().setOption(this.getGraphManager(), "routing:all:graphManager:horizontalSpacingBetweenEdges", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setVerticalSpacingBetweenEdges(double d)
		{
			this.getInputData().setOption(this.getGraphManager(), "routing:all:graphManager:verticalSpacingBetweenEdges", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAttachmentSide(TSDNode tsdn, int i)
		{
			this.ValidateAttachmentSide((int)i);
			// The node-level attachment side shares the 1 to 15 check with the edge setters.
			this.getInputData().setOption(tsdn, "all:all:node:attachmentSide", new java.lang.Integer((int)i));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setEdgeList(java.util.List list)
		{
			// Stores the list under the key getEdgeList reads.
			this.getInputData().setOption(this.getGraphManager(), "routing:all:graphManager:edgeList", list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFixedPositions(bool flag)
		{
			int num = (flag ? 1 : 0);
			// Converts the flag to 0 or 1 and compares the byte with 0, so the stored value is
			// just flag.
			this.getInputData().setOption(this.getGraphManager(), "routing:all:graphManager:fixedPosition", (byte)num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFixedPosition(TSDNode tsdn, bool flag)
		{
			int num = (flag ? 1 : 0);
			// Writes the per-node key, independent of the graph-manager-wide fixedPosition option.
			this.getInputData().setOption(tsdn, "routing:all:node:fixedPosition", (byte)num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFixedSizes(bool flag)
		{
			int num = (flag ? 1 : 0);
			this.getInputData().setOption(this.getGraphManager(), "routing:all:graphManager:fixedSize", (byte)num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFixedSize(TSDNode tsdn, bool flag)
		{
			int num = (flag ? 1 : 0);
			// Writes the per-node fixedSize key, which getFixedSize reads; getFixedSizes reads the
			// graph-manager key instead.
			this.getInputData().setOption(tsdn, "routing:all:node:fixedSize", (byte)num != 0);
		}
	}
}
