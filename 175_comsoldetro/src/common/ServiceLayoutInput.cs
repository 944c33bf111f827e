/*
 * Carries the service input data through a layout run as LayoutSettings2, together with a
 * SynoFenInputTailor built from it and two edge sets. GeneralLayoutTask reads the layout style to
 * pick an engine, passes the service input to the factories and the label helper, and gives extra
 * weight or cost to the highlighted and selected edges held in the two sets.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFileAttribute((string)null)]
	public class ServiceLayoutInput : global::com.soldetro.common.LayoutSettings2
	{
		private global::com.soldetro.service.TSServiceInputData serviceInput;
		
		private global::com.soldetro.service.layout.SynoFenInputTailor layoutTailor;
		
		/// <summary>
		/// Both edge sets start as the immutable empty set until a setter replaces them, and the
		/// setters keep the reference they are given.
		/// </summary>
		private global::java.util.Set highlightedEdges;
		
		private global::java.util.Set selectedEdges;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual int GetLayoutStyle()
		{
			// The style is asked of the tailor for this object's graph on every call rather than
			// stored.
			return this.layoutTailor.getLayoutStyle(this.Graph());
		}
		
		internal virtual global::com.soldetro.service.TSServiceInputData GetServiceInput()
		{
			return this.serviceInput;
		}
		
		public virtual global::java.util.Set GetSelectedEdges()
		{
			return this.selectedEdges;
		}
		
		public virtual global::java.util.Set GetHighlightedEdges()
		{
			return this.highlightedEdges;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ServiceLayoutInput(global::com.soldetro.drawing.TSDGraph graph, global::com.soldetro.service.TSServiceInputData inputData) : base(graph, (global::com.soldetro.service.TSConstraintManager)null)
		{
			this.highlightedEdges = global::java.util.Collections.EMPTY_SET;
			this.selectedEdges = global::java.util.Collections.EMPTY_SET;
			this.serviceInput = inputData;
			this.layoutTailor = new global::com.soldetro.service.layout.SynoFenInputTailor(this.serviceInput);
			global::System.GC.KeepAlive((object)this);
		}
		
		public virtual void SetHighlightedEdges(global::java.util.Set edges)
		{
			this.highlightedEdges = edges;
		}
		
		public virtual void SetSelectedEdges(global::java.util.Set edges)
		{
			this.selectedEdges = edges;
		}
	}
}
