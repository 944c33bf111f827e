/*
 * Holds one ConstraintGraph reference. Any caller can read it through GetGraph, but only code in
 * the same assembly can replace it through SetGraph. It is null until SetGraph is called.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	public class ConstraintGraphHolder : global::com.soldetro.common.GraphObjectBase
	{
		private global::com.soldetro.common.ConstraintGraph graph;

		public virtual global::com.soldetro.common.ConstraintGraph GetGraph()
		{
			return this.graph;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ConstraintGraphHolder()
			: base()
		{
			global::System.GC.KeepAlive(this);
		}

		internal virtual void SetGraph(global::com.soldetro.common.ConstraintGraph graph)
		{
			this.graph = graph;
		}
	}
}
