/*
 * Registers TSDGraph instances once each, in first-added order. A set checks membership and a list
 * keeps the order. Graphs added as direct are recorded in a further set. A map stores per-graph
 * data, and flags plus four group lists carry state for later stages. Each new graph is also
 * passed once to the inherited AddRoutedGraph. The registry starts enabled, not deferred and not
 * finished, and the four group lists start null.
 */
using System;

namespace com.soldetro.common
{
	public class GraphRegistry : global::com.soldetro.common.LayoutSettings4
	{
		public virtual void SetFinished(bool flag) {
			finished = flag;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::com.soldetro.common.LabelStore GetData(global::com.soldetro.drawing.TSDGraph tsdgraph) {
			// Returns the value stored by SetData cast to LabelStore; a graph with no stored value
			// gives no data.
			return (global::com.soldetro.common.LabelStore) dataMap.get(tsdgraph);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void SetData(global::com.soldetro.drawing.TSDGraph tsdg, global::com.soldetro.common.LabelOptions options) {
			dataMap.put(tsdg, options);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AddGraph(global::com.soldetro.drawing.TSDGraph tsdgraph) {
			// graphSet prevents duplicates, so each graph appears once in graphOrder and
			// AddRoutedGraph runs only on its first addition. Re-adding a graph does nothing.
			if (!(graphSet.contains(tsdgraph))) {
				graphOrder.add(tsdgraph);
				graphSet.add(tsdgraph);
				AddRoutedGraph(tsdgraph);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GraphRegistry() : base() {
			enabled = true;
			graphSet = new global::com.soldetro.common.NodeSet();
			graphOrder = new global::com.soldetro.common.NodeList();
			dataMap = new global::com.soldetro.util.TSHashMap();
			// Applies an inherited setting at construction, before any graphs are added.
			this.SetFixedWidth(true);
			directGraphs = new global::com.soldetro.common.NodeSet();
			deferred = false;
			finished = false;
			System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AddGraphs(global::java.util.List list) {
			global::java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext()) {
				AddGraph((global::com.soldetro.drawing.TSDGraph) iterator.next());
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AddDirectGraph(global::com.soldetro.drawing.TSDGraph tsdg) {
			// AddGraph runs first, so every direct graph is also registered and ordered.
			AddGraph(tsdg);
			directGraphs.add(tsdg);
		}
		
		public virtual void SetDeferred(bool flag) {
			deferred = flag;
		}
		
		public virtual global::java.util.List GetGraphOrder() {
			// Returns the live list, so changes made through it bypass graphSet.
			return graphOrder;
		}
		
		public virtual global::java.util.Set GetDirectGraphs() {
			return directGraphs;
		}
		
		public virtual bool IsEnabled() {
			return enabled;
		}
		
		public virtual void SetEnabled(bool flag) {
			enabled = flag;
		}
		
		public virtual bool IsDeferred() {
			return deferred;
		}
		
		public virtual global::java.util.List GetFirstGroup() {
			// The four group lists stay null until their setters run; nothing here fills them.
			return firstGroup;
		}
		
		public virtual void SetFirstGroup(global::java.util.List list) {
			firstGroup = list;
		}
		
		public virtual global::java.util.List GetSecondGroup() {
			return secondGroup;
		}
		
		public virtual void SetSecondGroup(global::java.util.List list) {
			secondGroup = list;
		}
		
		public virtual global::java.util.List GetThirdGroup() {
			return thirdGroup;
		}
		
		public virtual void SetThirdGroup(global::java.util.List list) {
			thirdGroup = list;
		}
		
		public virtual global::java.util.List GetFourthGroup() {
			return fourthGroup;
		}
		
		public virtual void SetFourthGroup(global::java.util.List list) {
			fourthGroup = list;
		}
		
		public virtual bool IsFinished() {
			return finished;
		}
		
		private global::java.util.List firstGroup;
		
		private global::java.util.List secondGroup;
		
		private global::java.util.List thirdGroup;
		
		private global::java.util.List fourthGroup;
		
		private bool finished;
		
		private global::java.util.Set graphSet;
		
		private global::java.util.List graphOrder;
		
		private global::java.util.Map dataMap;
		
		private global::java.util.Set directGraphs;
		
		private bool deferred;
		
		private bool enabled;
	}
}
