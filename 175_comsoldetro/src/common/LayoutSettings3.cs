/*
 * Carries the inputs that ConstraintLayoutEngine reads: the levels as a list of node lists, an
 * orientation code, the level alignment mode, the constraint list and a NodeSpacingModel used for
 * level separations. The setters are public and the getters internal.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	public class LayoutSettings3 : global::com.soldetro.common.GraphReference
	{
		private global::java.util.List nodeLists;

		private int orientation;

		private int mode;

		private global::java.util.List constraints;

		private global::com.soldetro.common.NodeSpacingModel spacingModel;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutSettings3()
			: base()
		{
			// Defaults: no levels, orientation 3 (vertical, with levels walked in reverse), mode 0
			// (centring) and no constraints. The spacing model stays null until SetGraph is
			// called.
			this.nodeLists = global::java.util.Collections.EMPTY_LIST;
			this.orientation = 3;
			this.mode = 0;
			this.constraints = global::java.util.Collections.EMPTY_LIST;
			global::System.GC.KeepAlive(this);
		}

		public virtual void SetOrientation(int orientation)
		{
			this.orientation = orientation;
		}

		public virtual void SetGraph(global::com.soldetro.common.NodeSpacingModel spacingModel)
		{
			this.spacingModel = spacingModel;
		}

		public virtual void SetNodeLists(global::java.util.List nodeLists)
		{
			this.nodeLists = nodeLists;
		}

		public virtual void SetMode(int mode)
		{
			this.mode = mode;
		}

		public virtual void SetConstraints(global::java.util.List constraints)
		{
			this.constraints = constraints;
		}

		internal virtual global::java.util.List GetNodeLists()
		{
			return this.nodeLists;
		}

		internal virtual int GetOrientation()
		{
			return this.orientation;
		}

		internal virtual int GetMode()
		{
			return this.mode;
		}

		internal virtual global::java.util.List GetConstraints()
		{
			return this.constraints;
		}

		internal virtual global::com.soldetro.common.NodeSpacingModel GetGraph()
		{
			return this.spacingModel;
		}
	}
}
