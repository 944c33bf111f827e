/*
 * Extends LayoutSettings2 with four flags and two spacing values that a caller sets before handing
 * the object to a layout. RunTreeLayout in GeneralLayoutTask builds one and changes only the
 * preserve-routes and crossing flags. The getters and setters are plain field accesses with no
 * checks, so any double, negative ones included, is stored as given.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class LayoutOptionsInput : global::com.soldetro.common.LayoutSettings2
	{
		private bool useCompactSpacing;
		
		private bool keepNodeOrder;
		
		private bool preserveEdgeRoutes;
		
		private bool allowCrossing;
		
		private double horizontalSpacing;
		
		private double verticalSpacing;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutOptionsInput(global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.service.TSConstraintManager constraintManager) : base(graph, constraintManager)
		{
			this.useCompactSpacing = false;
			this.keepNodeOrder = true;
			this.preserveEdgeRoutes = true;
			this.allowCrossing = false;
			this.horizontalSpacing = (double)20f;
			this.verticalSpacing = (double)20f;
			global::System.GC.KeepAlive((object)this);
		}
		
		public virtual void SetPreserveEdgeRoutes(bool value)
		{
			int flag = value ? 1 : 0;
			this.preserveEdgeRoutes = flag != 0;
		}
		
		public virtual void SetAllowCrossing(bool value)
		{
			int flag = value ? 1 : 0;
			this.allowCrossing = flag != 0;
		}
		
		public virtual bool GetPreserveEdgeRoutes()
		{
			return this.preserveEdgeRoutes;
		}
		
		public virtual bool GetUseCompactSpacing()
		{
			return this.useCompactSpacing;
		}
		
		public virtual void SetUseCompactSpacing(bool value)
		{
			int flag = value ? 1 : 0;
			this.useCompactSpacing = flag != 0;
		}
		
		public virtual bool GetKeepNodeOrder()
		{
			return this.keepNodeOrder;
		}
		
		public virtual void SetKeepNodeOrder(bool value)
		{
			int flag = value ? 1 : 0;
			this.keepNodeOrder = flag != 0;
		}
		
		public virtual bool GetAllowCrossing()
		{
			return this.allowCrossing;
		}
		
		public virtual double GetHorizontalSpacing()
		{
			return this.horizontalSpacing;
		}
		
		public virtual void SetHorizontalSpacing(double spacing)
		{
			this.horizontalSpacing = (double)spacing;
		}
		
		public virtual double GetVerticalSpacing()
		{
			return this.verticalSpacing;
		}
		
		public virtual void SetVerticalSpacing(double spacing)
		{
			this.verticalSpacing = (double)spacing;
		}
	}
}
