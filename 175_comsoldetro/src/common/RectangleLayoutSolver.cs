/*
 * Moves a list of rectangles apart while tying each one by a weighted term to its starting center.
 * Each pass sorts the rectangles along one axis and has a sorting task build a graph from that
 * order and the rectangles' padded extents on the other axis. Every graph edge becomes a
 * separation constraint in a constraint solver seeded with the current centers; the solver's
 * results are then written back as new centers. The spacing, scale and rectangle fields are shared
 * with the extent functions and must be set by LayoutRectangles before any pass runs.
 */
namespace com.soldetro.common
{
	public class RectangleLayoutSolver : AlgorithmBase
	{
		/// <summary>
		/// Padding on each side of a rectangle. It is taken from the input's scale and used both in
		/// separation distances and in the extent functions.
		/// </summary>
		protected internal double spacing;
		
		/// <summary>
		/// Factor applied to horizontal extents during the vertical pass.
		/// </summary>
		protected internal double horizontalScale;
		
		/// <summary>
		/// Factor applied to vertical extents during the horizontal passes: one third in the first
		/// pass, 1 in the last.
		/// </summary>
		protected internal double verticalScale;
		
		protected internal global::java.util.List rectangles;
		
		/// <summary>
		/// Cached size of the rectangle list, used to size each constraint solver.
		/// </summary>
		protected internal int rectangleCount;
		
		/// <summary>
		/// Builds a solver with one variable per rectangle and step size 0.01. Each variable starts
		/// at the rectangle's current center X and gets a weight-1.0 term tied to that same X.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.common.ConstraintSolver4 CreateHorizontalSolver()
		{
			global::com.soldetro.common.ConstraintSolver4.InitializeClass();
			global::com.soldetro.common.ConstraintSolver4 l = new global::com.soldetro.common.ConstraintSolver4(this.rectangleCount);
			l.SetStepSize(0.01);
			global::java.util.Iterator m = this.rectangles.iterator();
			while (true)
			{
				if (!m.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSRect o = (global::com.soldetro.drawing.geometry.TSRect)m.next();
				double z = o.getCenterX();
				l.SetPosition(o, z);
				l.AddSquaredTerm(o, z, 1.0);
			}
			return l;
		}
		
		/// <summary>
		/// Same as the horizontal builder, but it works on center Y.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.common.ConstraintSolver4 CreateVerticalSolver()
		{
			global::com.soldetro.common.ConstraintSolver4.InitializeClass();
			global::com.soldetro.common.ConstraintSolver4 l = new global::com.soldetro.common.ConstraintSolver4(this.rectangleCount);
			l.SetStepSize(0.01);
			global::java.util.Iterator m = this.rectangles.iterator();
			while (true)
			{
				if (!m.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSRect o = (global::com.soldetro.drawing.geometry.TSRect)m.next();
				double z = o.getCenterY();
				l.SetPosition(o, z);
				l.AddSquaredTerm(o, z, 1.0);
			}
			return l;
		}
		
		/// <summary>
		/// Pushes rectangles apart along X. Pairs come from the graph built over the X order and
		/// the vertical extents, each pair gets a minimum center distance, and the solved X values
		/// replace the old centers.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void SpreadHorizontally()
		{
			global::com.soldetro.common.SortedPipeline l = new global::com.soldetro.common.SortedPipeline();
			l.SetItems((global::java.util.Collection)this.rectangles);
			l.SetEnabled(false);
			l.SetComparator((global::java.util.Comparator)new global::com.soldetro.common.CenterXComparer2(this));
			// The other-axis extents come from VerticalExtentFunction, so the current
			// verticalScale decides how tall each rectangle counts when the graph is built.
			l.SetTarget((global::com.soldetro.common.IWeightProvider)new global::com.soldetro.common.VerticalExtentFunction(this));
			global::com.soldetro.common.SortingTask m = new global::com.soldetro.common.SortingTask();
			m.Initialize(l);
			m.RunStep();
			// The output graph's edges join data nodes that wrap rectangles, and each edge becomes
			// one separation constraint.
			global::com.soldetro.common.GraphHolder o = (global::com.soldetro.common.GraphHolder)m.GetOutput();
			global::com.soldetro.common.CollectionGraph z = o.GetGraph();
			global::com.soldetro.common.ConstraintSolver4 aa = this.CreateHorizontalSolver();
			global::java.util.Iterator ab = z.edges().iterator();
			while (true)
			{
				if (!ab.hasNext())
				{
					break;
				}
				global::com.soldetro.graph.TSEdge ad = (global::com.soldetro.graph.TSEdge)ab.next();
				global::com.soldetro.drawing.geometry.TSRect ae = (global::com.soldetro.drawing.geometry.TSRect)((global::com.soldetro.common.DataNode)ad.getSourceNode()).GetValue();
				global::com.soldetro.drawing.geometry.TSRect ak = (global::com.soldetro.drawing.geometry.TSRect)((global::com.soldetro.common.DataNode)ad.getTargetNode()).GetValue();
				// Minimum center distance is half of both widths, plus spacing on each side, plus
				// 0.02. For example, widths 10 and 20 with spacing 5 give 15 + 10 + 0.02 = 25.02.
				double al = (ae.getWidth() + ak.getWidth()) / 2.0 + 2.0 * this.spacing + 0.02;
				aa.AddSeparation(ae, ak, al);
			}
			global::com.soldetro.common.DifferenceConstraintSolver am = new global::com.soldetro.common.DifferenceConstraintSolver();
			am.Initialize(aa);
			am.RunStep();
			// The solver's output maps each rectangle to its new X.
			global::com.soldetro.common.EdgeValueLookup ao = (global::com.soldetro.common.EdgeValueLookup)am.GetOutput();
			global::java.util.Iterator ar = this.rectangles.iterator();
			while (true)
			{
				if (!ar.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSRect ak = (global::com.soldetro.drawing.geometry.TSRect)ar.next();
				// Centers are moved only after solving, so every extent read while the graph was
				// built came from the positions before this pass.
				ak.setCenterX(ao.GetValue(ak));
			}
		}
		
		/// <summary>
		/// Pushes rectangles apart along Y in the same way, using the Y order and horizontal
		/// extents scaled by horizontalScale.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void SpreadVertically()
		{
			global::com.soldetro.common.SortedPipeline l = new global::com.soldetro.common.SortedPipeline();
			l.SetItems((global::java.util.Collection)this.rectangles);
			l.SetEnabled(false);
			l.SetComparator((global::java.util.Comparator)new global::com.soldetro.common.CenterYComparer(this));
			l.SetTarget((global::com.soldetro.common.IWeightProvider)new global::com.soldetro.common.HorizontalExtentFunction(this));
			global::com.soldetro.common.SortingTask m = new global::com.soldetro.common.SortingTask();
			m.Initialize(l);
			m.RunStep();
			global::com.soldetro.common.GraphHolder o = (global::com.soldetro.common.GraphHolder)m.GetOutput();
			global::com.soldetro.common.CollectionGraph z = o.GetGraph();
			global::com.soldetro.common.ConstraintSolver4 aa = this.CreateVerticalSolver();
			global::java.util.Iterator ab = z.edges().iterator();
			while (true)
			{
				if (!ab.hasNext())
				{
					break;
				}
				global::com.soldetro.graph.TSEdge ad = (global::com.soldetro.graph.TSEdge)ab.next();
				global::com.soldetro.drawing.geometry.TSRect ae = (global::com.soldetro.drawing.geometry.TSRect)((global::com.soldetro.common.DataNode)ad.getSourceNode()).GetValue();
				global::com.soldetro.drawing.geometry.TSRect ak = (global::com.soldetro.drawing.geometry.TSRect)((global::com.soldetro.common.DataNode)ad.getTargetNode()).GetValue();
				// For example, heights 30 and 10 with spacing 5 give 20 + 10 + 0.02 = 30.02.
				double al = (ae.getHeight() + ak.getHeight()) / 2.0 + 2.0 * this.spacing + 0.02;
				aa.AddSeparation(ae, ak, al);
			}
			global::com.soldetro.common.DifferenceConstraintSolver am = new global::com.soldetro.common.DifferenceConstraintSolver();
			am.Initialize(aa);
			am.RunStep();
			global::com.soldetro.common.EdgeValueLookup ao = (global::com.soldetro.common.EdgeValueLookup)am.GetOutput();
			global::java.util.Iterator ar = this.rectangles.iterator();
			while (true)
			{
				if (!ar.hasNext())
				{
					break;
				}
				global::com.soldetro.drawing.geometry.TSRect ak = (global::com.soldetro.drawing.geometry.TSRect)ar.next();
				ak.setCenterY(ao.GetValue(ak));
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RectangleLayoutSolver()
		{
			verticalScale = 0.33333;
			this.horizontalScale = 0.98;
		}
		
		/// <summary>
		/// Runs the full layout on the SpreadOptions input in three steps. First a horizontal pass
		/// with vertical extents shrunk to a third, then a vertical pass, then a second horizontal
		/// pass with full-height extents.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override void LayoutRectangles()
		{
			global::com.soldetro.common.SpreadOptions l = (global::com.soldetro.common.SpreadOptions)this.GetInput();
			// The input's scale becomes the spacing used by every pass.
			spacing = (double)l.GetScale();
			rectangles = l.GetRectangles();
			rectangleCount = rectangles.size();
			// The scales are reset on every run because the final pass leaves verticalScale at 1.
			// Without the reset, a repeated run would start its first pass with full-height
			// extents.
			verticalScale = 0.33333;
			this.horizontalScale = 0.98;
			SpreadHorizontally();
			this.SpreadVertically();
			verticalScale = 1;
			SpreadHorizontally();
		}
	}
}
