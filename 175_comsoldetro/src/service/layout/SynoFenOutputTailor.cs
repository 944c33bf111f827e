/*
 * Writes and reads per-element layout results in the TSServiceOutputData returned by the base
 * tailor, with one setter and getter pair per result. Each pair passes the graph element as the
 * owner and a fixed colon-separated key string. A value stored by a setter is therefore found only
 * by the getter that uses the same element and the same key. Margins are read back as doubles,
 * clipping and fulfilled flags as booleans, and points, sizes and bend lists are stored as objects
 * and cast back on read.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace com.soldetro.service.layout
{
	public class SynoFenOutputTailor : TSBaseLayoutOutputTailor
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenOutputTailor(TSServiceOutputData tssod) : base(tssod)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBottomGraphMargin(com.soldetro.drawing.TSDGraph tsdg, double d)
		{
			// The output data is fetched on every call rather than kept in a field, so each
			// accessor works on whatever object the base returns at that moment.
			object obj = this.getOutputData();
			object obj2 = tsdg;
			// The four margins are stored under separate keys below all:all:graph, one key per
			// side.
			string text = "all:all:graph:bottomMargin";
			double d2 = d;
			((TSServiceOutputData)obj).setValue(obj2, text, d2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getBottomGraphMargin(com.soldetro.drawing.TSDGraph tsdg)
		{
			object obj = this.getOutputData();
			object obj2 = tsdg;
			string text = "all:all:graph:bottomMargin";
			// A getter must use exactly the key string of its setter, because changing the
			// spelling in only one of them splits the pair apart.
			return ((TSServiceOutputData)obj).getValueAsDouble(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTopGraphMargin(com.soldetro.drawing.TSDGraph tsdg, double d)
		{
			object obj = this.getOutputData();
			object obj2 = tsdg;
			string text = "all:all:graph:topMargin";
			double d2 = d;
			((TSServiceOutputData)obj).setValue(obj2, text, d2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getTopGraphMargin(com.soldetro.drawing.TSDGraph tsdg)
		{
			object obj = this.getOutputData();
			object obj2 = tsdg;
			string text = "all:all:graph:topMargin";
			return ((TSServiceOutputData)obj).getValueAsDouble(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLeftGraphMargin(com.soldetro.drawing.TSDGraph tsdg, double d)
		{
			object obj = this.getOutputData();
			object obj2 = tsdg;
			string text = "all:all:graph:leftMargin";
			double d2 = d;
			((TSServiceOutputData)obj).setValue(obj2, text, d2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getLeftGraphMargin(com.soldetro.drawing.TSDGraph tsdg)
		{
			object obj = this.getOutputData();
			object obj2 = tsdg;
			string text = "all:all:graph:leftMargin";
			return ((TSServiceOutputData)obj).getValueAsDouble(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setRightGraphMargin(com.soldetro.drawing.TSDGraph tsdg, double d)
		{
			object obj = this.getOutputData();
			object obj2 = tsdg;
			string text = "all:all:graph:rightMargin";
			double d2 = d;
			((TSServiceOutputData)obj).setValue(obj2, text, d2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getRightGraphMargin(com.soldetro.drawing.TSDGraph tsdg)
		{
			object obj = this.getOutputData();
			object obj2 = tsdg;
			string text = "all:all:graph:rightMargin";
			return ((TSServiceOutputData)obj).getValueAsDouble(obj2, text);
		}

		/// <summary>
		/// setCenter has node, connector and label overloads, and C# picks one by the static type
		/// of the first argument. Each overload writes its own key (node:center, connector:center,
		/// label:center).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCenter(com.soldetro.drawing.TSDNode tsdn, com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			object obj = this.getOutputData();
			object obj2 = tsdn;
			string text = "all:all:node:center";
			object obj3 = tscp;
			((TSServiceOutputData)obj).setValue(obj2, text, obj3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getCenter(com.soldetro.drawing.TSDNode tsdn)
		{
			object obj = this.getOutputData();
			object obj2 = tsdn;
			string text = "all:all:node:center";
			// The cast throws InvalidCastException if a value of another type was stored under
			// this key; a null reference passes the cast and is returned as null.
			return (com.soldetro.drawing.geometry.TSConstPoint)((TSServiceOutputData)obj).getValue(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSize(com.soldetro.drawing.TSDNode tsdn, com.soldetro.drawing.geometry.TSConstSize tscs)
		{
			object obj = this.getOutputData();
			object obj2 = tsdn;
			string text = "all:all:node:size";
			object obj3 = tscs;
			((TSServiceOutputData)obj).setValue(obj2, text, obj3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstSize getSize(com.soldetro.drawing.TSDNode tsdn)
		{
			object obj = this.getOutputData();
			object obj2 = tsdn;
			string text = "all:all:node:size";
			// Same cast rule as getCenter, but the stored value must be a TSConstSize.
			return (com.soldetro.drawing.geometry.TSConstSize)((TSServiceOutputData)obj).getValue(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCenter(com.soldetro.drawing.TSConnector tsc, com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			object obj = this.getOutputData();
			object obj2 = tsc;
			string text = "all:all:connector:center";
			object obj3 = tscp;
			((TSServiceOutputData)obj).setValue(obj2, text, obj3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getCenter(com.soldetro.drawing.TSConnector tsc)
		{
			object obj = this.getOutputData();
			object obj2 = tsc;
			string text = "all:all:connector:center";
			return (com.soldetro.drawing.geometry.TSConstPoint)((TSServiceOutputData)obj).getValue(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSourceClippingPoint(com.soldetro.drawing.TSDEdge tsde, com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:sourceClippingPoint";
			object obj3 = tscp;
			((TSServiceOutputData)obj).setValue(obj2, text, obj3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getSourceClippingPoint(com.soldetro.drawing.TSDEdge tsde)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:sourceClippingPoint";
			return (com.soldetro.drawing.geometry.TSConstPoint)((TSServiceOutputData)obj).getValue(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCalculatedSourceClippingPoint(com.soldetro.drawing.TSDEdge tsde, bool flag)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:calculatedSourceClippingPoint";
			// The flag is turned into 1 or 0 and back through num != 0, so the stored value is the
			// same bool as flag: true gives 1, and 1 gives true.
			int num = (flag) ? 1 : 0;
			((TSServiceOutputData)obj).setValue(obj2, text, num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isCalculatedSourceClippingPoint(com.soldetro.drawing.TSDEdge tsde)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:calculatedSourceClippingPoint";
			// Reads the flag written by setCalculatedSourceClippingPoint for the same edge.
			return ((TSServiceOutputData)obj).getValueAsBoolean(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTargetClippingPoint(com.soldetro.drawing.TSDEdge tsde, com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:targetClippingPoint";
			object obj3 = tscp;
			((TSServiceOutputData)obj).setValue(obj2, text, obj3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getTargetClippingPoint(com.soldetro.drawing.TSDEdge tsde)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:targetClippingPoint";
			return (com.soldetro.drawing.geometry.TSConstPoint)((TSServiceOutputData)obj).getValue(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCalculatedTargetClippingPoint(com.soldetro.drawing.TSDEdge tsde, bool flag)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:calculatedTargetClippingPoint";
			int num = (flag) ? 1 : 0;
			((TSServiceOutputData)obj).setValue(obj2, text, num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isCalculatedTargetClippingPoint(com.soldetro.drawing.TSDEdge tsde)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:calculatedTargetClippingPoint";
			return ((TSServiceOutputData)obj).getValueAsBoolean(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setBendPoints(com.soldetro.drawing.TSDEdge tsde, java.util.List l)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:bendList";
			// The list object itself is passed to setValue as the value for this edge's bendList
			// key.
			object obj3 = l;
			((TSServiceOutputData)obj).setValue(obj2, text, obj3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual java.util.List getBendPoints(com.soldetro.drawing.TSDEdge tsde)
		{
			object obj = this.getOutputData();
			object obj2 = tsde;
			string text = "all:all:edge:bendList";
			// The cast to java.util.List expects the object that setBendPoints stored for the same
			// edge.
			return (java.util.List)((TSServiceOutputData)obj).getValue(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCenter(com.soldetro.drawing.TSLabel tsl, com.soldetro.drawing.geometry.TSConstPoint tscp)
		{
			object obj = this.getOutputData();
			object obj2 = tsl;
			string text = "all:all:label:center";
			object obj3 = tscp;
			((TSServiceOutputData)obj).setValue(obj2, text, obj3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.soldetro.drawing.geometry.TSConstPoint getCenter(com.soldetro.drawing.TSLabel tsl)
		{
			object obj = this.getOutputData();
			object obj2 = tsl;
			string text = "all:all:label:center";
			return (com.soldetro.drawing.geometry.TSConstPoint)((TSServiceOutputData)obj).getValue(obj2, text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFulfilled(TSConstraint tsc, bool flag)
		{
			object obj = this.getOutputData();
			object obj2 = tsc;
			// Unlike every other key in this class, this one starts with layout rather than all,
			// so the fulfilled flag lives under a different first segment.
			string text = "layout:all:constraint:fulfilled";
			int num = (flag) ? 1 : 0;
			((TSServiceOutputData)obj).setValue(obj2, text, num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getFulfilled(TSConstraint tsc)
		{
			object obj = this.getOutputData();
			object obj2 = tsc;
			string text = "layout:all:constraint:fulfilled";
			// Returns the flag written by setFulfilled for the same constraint.
			return ((TSServiceOutputData)obj).getValueAsBoolean(obj2, text);
		}
	}
}
