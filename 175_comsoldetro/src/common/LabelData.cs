/*
 * Holds lookup tables for labels that are filled during layout and read back afterwards: a
 * position per label, an index per label, an index per node label, the path edge that owns each
 * edge label, and one list of edges. The internal Map… methods write entries and the public Get…
 * methods read them, so writers in the same assembly must run before readers expect values. Each
 * map is keyed by the label object, and mapping the same label again replaces its earlier value.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;

namespace com.soldetro.common {
	public class LabelData : global::com.soldetro.common.GraphObjectBase {
		private global::java.util.Map labelPositions;
		private global::java.util.Map labelIndices;
		private global::java.util.Map edgeLabelEdges;
		private global::java.util.Map nodeLabelIndices;
		private global::java.util.List edgeList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LabelData()
		{
			this.labelPositions = new global::com.soldetro.util.TSHashMap();
			this.labelIndices = new global::com.soldetro.util.TSHashMap();
			this.edgeLabelEdges = new global::com.soldetro.util.TSHashMap();
			this.nodeLabelIndices = new global::com.soldetro.util.TSHashMap();
			this.edgeList = null;
			global::System.GC.KeepAlive((object)this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void MapEdgeLabelToEdge(global::com.soldetro.drawing.TSEdgeLabel tsel, global::com.soldetro.drawing.TSPEdge tspe)
		{
			this.edgeLabelEdges.put((object)tsel, (object)tspe);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void MapLabelToIndex(global::com.soldetro.drawing.TSLabel tsl, int i1)
		{
			// The int is boxed into java.lang.Integer because the map stores objects;
			// GetLabelIndex unboxes it again.
			this.labelIndices.put((object)tsl, (object)new global::java.lang.Integer(i1));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void MapLabelToPosition(global::com.soldetro.drawing.TSLabel tsl, global::com.soldetro.drawing.geometry.TSConstPoint tsconstPoint)
		{
			this.labelPositions.put((object)tsl, (object)tsconstPoint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void MapNodeLabelToIndex(global::com.soldetro.drawing.TSNodeLabel tsnl, int i1)
		{
			this.nodeLabelIndices.put((object)tsnl, (object)new global::java.lang.Integer(i1));
		}

		internal virtual void SetEdgeList(global::java.util.List list)
		{
			this.edgeList = list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.geometry.TSConstPoint GetLabelPosition(global::com.soldetro.drawing.TSLabel tsl)
		{
			// Under the java.util.Map contract, an unmapped label yields null, so callers get null
			// rather than a point.
			return (global::com.soldetro.drawing.geometry.TSConstPoint)(object)this.labelPositions.get((object)tsl);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetLabelIndex(global::com.soldetro.drawing.TSLabel tsl)
		{
			// A label with no mapped index reports 8, not 0; a label mapped to 3 reports 3.
			int result = 8;
			global::java.lang.Integer integer = (global::java.lang.Integer)(object)this.labelIndices.get((object)tsl);
			if ((object)integer != null)
			{
				result = integer.intValue();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.drawing.TSPEdge GetEdgeForLabel(global::com.soldetro.drawing.TSEdgeLabel tsel)
		{
			return (global::com.soldetro.drawing.TSPEdge)(object)this.edgeLabelEdges.get((object)tsel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeLabelIndex(global::com.soldetro.drawing.TSNodeLabel tsnl)
		{
			// Unlike GetLabelIndex, an unmapped node label falls back to 0.
			int result = 0;
			global::java.lang.Integer integer = (global::java.lang.Integer)(object)this.nodeLabelIndices.get((object)tsnl);
			if ((object)integer != null)
			{
				result = integer.intValue();
			}
			return result;
		}

		public virtual global::java.util.List GetEdgeList()
		{
			// Returns null until SetEdgeList has been called; after that it returns the list
			// exactly as it was stored.
			return this.edgeList;
		}
	}
}
