/*
 * Carries a LayeredGraph next to the item list inherited from ObjectListHolder; StateCopier reads
 * both, so the graph must be set before that copier runs on items that hold nodes.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class LayoutContext : ObjectListHolder
	{
		private LayeredGraph nodeMapper;

		internal virtual LayeredGraph GetNodeMapper()
		{
			return nodeMapper;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutContext()
		{
			GC.KeepAlive(this);
		}

		public virtual void SetNodeMapper(LayeredGraph mapper)
		{
			nodeMapper = mapper;
		}
	}
}
