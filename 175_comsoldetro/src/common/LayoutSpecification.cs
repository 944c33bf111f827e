/*
 * Extends the hierarchical layout settings with a node list, a root layered graph and a node
 * spacing model, all stored as given.
 */
using System;
using System.Runtime.CompilerServices;
using java.util;

namespace com.soldetro.common
{
	public class LayoutSpecification : HierarchicalLayoutSettings
	{
		private List nodeList;

		private LayeredGraph layoutRoot;

		/// <summary>
		/// Stays null until SetSpacing is called; the overrides keep it in this class's own field.
		/// </summary>
		private NodeSpacingModel spacing;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutSpecification()
		{
			nodeList = null;
			layoutRoot = null;
			GC.KeepAlive(this);
		}

		public virtual List GetNodeList()
		{
			return nodeList;
		}

		public virtual LayeredGraph GetLayoutRoot()
		{
			return layoutRoot;
		}

		internal override NodeSpacingModel GetSpacing()
		{
			return spacing;
		}

		public virtual void SetNodeList(List l)
		{
			nodeList = l;
		}

		public virtual void SetLayoutRoot(LayeredGraph root)
		{
			layoutRoot = (root);
		}

		public override void SetSpacing(NodeSpacingModel model)
		{
			spacing = model;
		}
	}
}
