/*
 * Holds a GraphCopyMap source and a DrawingStateCopier sink through getters and setters; both stay
 * null until they are set.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class NodeBinding : GraphObjectBase
	{
		private GraphCopyMap source;

		private DrawingStateCopier sink;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeBinding()
			: base()
		{
			sink = null;
		}

		public virtual GraphCopyMap GetSource()
		{
			return source;
		}

		public virtual void SetSource(GraphCopyMap d)
		{
			source = d;
		}

		public virtual DrawingStateCopier GetSink()
		{
			return sink;
		}

		public virtual void SetSink(DrawingStateCopier copier)
		{
			sink = copier;
		}
	}
}
