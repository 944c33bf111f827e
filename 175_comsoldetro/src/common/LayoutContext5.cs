/*
 * Bundles the state of one layout run: a PathFinder, a chain list, a constraint graph, a node list
 * and a dirty flag. All setters are internal except SetDirty, which is public.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.drawing;
using com.soldetro.common;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class LayoutContext5 : GraphObjectBase
	{
		virtual public PathFinder GetGraphVars()
		{
			return graphVars;
		}
		
		private PathFinder graphVars;
		
		virtual public java.util.List GetChains()
		{
			return chains;
		}
		
		private java.util.List chains;
		
		virtual public ConstraintGraph GetSolver()
		{
			return solver;
		}
		
		private ConstraintGraph solver;
		
		virtual public java.util.List GetNodeList()
		{
			return nodeList;
		}
		
		private java.util.List nodeList;
		
		virtual public bool IsDirty()
		{
			return dirty;
		}
		
		private bool dirty;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutContext5()
		{
			// Starts as the shared immutable empty list, so callers get an empty list rather than
			// null before SetNodeList runs; the other references stay null and dirty stays false
			// until set.
			nodeList = java.util.Collections.EMPTY_LIST;
			GC.KeepAlive(this);
		}
		
		internal virtual void SetSolver(ConstraintGraph value)
		{
			solver = value;
		}
		
		internal virtual void SetGraphVars(PathFinder value)
		{
			graphVars = value;
		}
		
		internal virtual void SetChains(java.util.List value)
		{
			chains = value;
		}
		
		virtual public void SetDirty(bool value)
		{
			int flag = value?1:0;
			dirty = flag != 0;
		}
		
		internal virtual void SetNodeList(java.util.List value)
		{
			nodeList = value;
		}
	}
}
