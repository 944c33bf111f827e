/*
 * Holds layout settings for one graph and constraint manager: spacings, distances, margins, side
 * weights, flags, node lists and sets, and per-edge integer weights and costs kept in hash maps.
 * Each setting is a getter and setter pair overloaded on the same name. No method validates a
 * value or ties one setting to another. Defaults come from the two-argument constructor, which the
 * no-argument one calls with nulls.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile("(SynoFenCycleAdjustmentFunction.java:1)")]
	public class LayoutSettings2 : global::com.soldetro.common.GraphObjectBase
	{
		private double bottomWeight;
		private global::com.soldetro.common.LabelOptions options;
		/// <summary>
		/// Maps each TSDEdge to an Integer weight; edges with no entry read as 15 through
		/// GetEdgeWeight.
		/// </summary>
		private global::java.util.Map edgeWeights;
		/// <summary>
		/// Per-edge integer costs, kept apart from the weights but with the same default of 15.
		/// </summary>
		private global::java.util.Map edgeCosts;
		private bool converged;
		private global::java.util.List excludedNodes;
		private global::com.soldetro.common.EdgeRoutingPreprocessor router;
		private double offset;
		private double scale;
		private global::com.soldetro.drawing.TSDGraph graph;
		private bool useSeed;
		private global::com.soldetro.service.TSConstraintManager constraintManager;
		private int passCount;
		private double padding;
		private double edgeSpacing;
		private double nodeSpacing;
		private double maxDistance;
		private double minDistance;
		private bool smoothing;
		private bool balanced;
		private bool rotated;
		/// <summary>
		/// The list and set fields here start as the shared Java empty collections, which are
		/// immutable, so callers replace them through the setters instead of adding to the returned
		/// ones.
		/// </summary>
		private global::java.util.List sourceNodes;
		private global::java.util.List targetNodes;
		private global::java.util.Set fixedNodes;
		/// <summary>
		/// Left null by the constructor; ExtraNodes() returns an empty set in its place.
		/// </summary>
		private global::java.util.Set extraNodes;
		private global::java.util.List nodeGroupA;
		private global::java.util.List nodeGroupB;
		private global::java.util.List nodeGroupC;
		private global::java.util.List nodeGroupD;
		private double topMargin;
		private double bottomMargin;
		private double leftWeight;
		private double rightWeight;
		private double topWeight;
		/// <summary>
		/// Matches the map capacity the constructor uses when no graph is given.
		/// </summary>
		protected internal const int DefaultCapacity = 256;
		/// <summary>
		/// Getters hand out the stored reference itself, so changes made to a returned list reach
		/// these settings.
		/// </summary>
		public virtual global::java.util.List NodeGroupA()
		{
			return this.nodeGroupA;
		}
		public virtual global::java.util.List NodeGroupB()
		{
			return this.nodeGroupB;
		}
		public virtual global::java.util.List NodeGroupC()
		{
			return this.nodeGroupC;
		}
		public virtual global::java.util.List NodeGroupD()
		{
			return this.nodeGroupD;
		}
		public virtual global::java.util.List ExcludedNodes()
		{
			return this.excludedNodes;
		}
		public virtual global::com.soldetro.drawing.TSDGraph Graph()
		{
			return this.graph;
		}
		public virtual bool UseSeed()
		{
			return this.useSeed;
		}
		public virtual global::com.soldetro.service.TSConstraintManager ConstraintManager()
		{
			return this.constraintManager;
		}
		public virtual global::java.util.Set FixedNodes()
		{
			return this.fixedNodes;
		}
		public virtual double EdgeSpacing()
		{
			return this.edgeSpacing;
		}
		public virtual double NodeSpacing()
		{
			return this.nodeSpacing;
		}
		public virtual double Padding()
		{
			return this.padding;
		}
		public virtual bool Balanced()
		{
			return this.balanced;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutSettings2(global::com.soldetro.drawing.TSDGraph tsdg, global::com.soldetro.service.TSConstraintManager tscm)
		{
			// Defaults: one pass, no padding, edge spacing 20, node spacing 0.3, minimum distance
			// 0.1 and maximum 20, margins 10 and side weights 30, with smoothing, balancing and
			// rotation on and the seed off.
			this.useSeed = false;
			this.passCount = 1;
			this.padding = 0.0;
			this.edgeSpacing = 20.0;
			this.nodeSpacing = 0.29999999999999999;
			this.maxDistance = 20.0;
			this.minDistance = 0.10000000000000001;
			this.smoothing = true;
			this.balanced = true;
			this.rotated = true;
			this.sourceNodes = global::java.util.Collections.EMPTY_LIST;
			this.targetNodes = global::java.util.Collections.EMPTY_LIST;
			this.fixedNodes = global::java.util.Collections.EMPTY_SET;
			this.nodeGroupA = global::java.util.Collections.EMPTY_LIST;
			this.nodeGroupB = global::java.util.Collections.EMPTY_LIST;
			this.nodeGroupC = global::java.util.Collections.EMPTY_LIST;
			this.nodeGroupD = global::java.util.Collections.EMPTY_LIST;
			this.topMargin = 10.0;
			this.bottomMargin = 10.0;
			this.leftWeight = 30.0;
			this.rightWeight = 30.0;
			this.topWeight = 30.0;
			this.bottomWeight = 30.0;
			this.excludedNodes = global::java.util.Collections.EMPTY_LIST;
			this.offset = 0.0;
			this.scale = 0.0;
			this.graph = tsdg;
			this.constraintManager = tscm;
			// Map capacity is the graph's edge count plus one, so a graph with 40 edges gets 41
			// and an edgeless graph still gets 1; the return skips the fixed fallback.
			if (tsdg != null)
			{
				this.edgeWeights = new global::com.soldetro.util.TSHashMap(tsdg.numberOfEdges() + 1);
				this.edgeCosts = new global::com.soldetro.util.TSHashMap(tsdg.numberOfEdges() + 1);
				return;
			}
			this.edgeWeights = new global::com.soldetro.util.TSHashMap(256);
			this.edgeCosts = new global::com.soldetro.util.TSHashMap(256);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutSettings2() : this(null, null)
		{
		}
		public virtual void Smoothing(bool b)
		{
			// Stores b unchanged; the other boolean setters in this class follow the same pattern.
			int num = b ? 1 : 0;
			this.smoothing = (num != 0);
		}
		public virtual bool Smoothing()
		{
			return this.smoothing;
		}
		public virtual void Balanced(bool b)
		{
			int num = b ? 1 : 0;
			this.balanced = (num != 0);
		}
		public virtual bool Rotated()
		{
			return this.rotated;
		}
		public virtual void Rotated(bool b)
		{
			int num = b ? 1 : 0;
			this.rotated = (num != 0);
		}
		/// <summary>
		/// Any value is stored as given, including zero or a negative number.
		/// </summary>
		public virtual void Padding(double d)
		{
			this.padding = d;
		}
		public virtual void MaxDistance(double d)
		{
			this.maxDistance = d;
		}
		public virtual double MaxDistance()
		{
			return this.maxDistance;
		}
		public virtual void MinDistance(double d)
		{
			this.minDistance = d;
		}
		public virtual double MinDistance()
		{
			return this.minDistance;
		}
		public virtual void EdgeSpacing(double d)
		{
			this.edgeSpacing = d;
		}
		public virtual void NodeSpacing(double d)
		{
			this.nodeSpacing = d;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void SetEdgeWeight(global::com.soldetro.drawing.TSDEdge tsde, int i)
		{
			// Put replaces any earlier weight for the same edge, so the last call wins.
			this.edgeWeights.put(tsde, new global::java.lang.Integer(i));
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int GetEdgeWeight(global::com.soldetro.drawing.TSDEdge tsde)
		{
			global::java.lang.Integer integer = (global::java.lang.Integer)this.edgeWeights.get(tsde);
			if (integer != null)
			{
				return integer.intValue();
			}
			// Without a stored entry the weight is 15, so an explicit 15 and no entry read the
			// same.
			return 15;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void SetEdgeCost(global::com.soldetro.drawing.TSDEdge tsde, int i)
		{
			this.edgeCosts.put(tsde, new global::java.lang.Integer(i));
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int GetEdgeCost(global::com.soldetro.drawing.TSDEdge tsde)
		{
			global::java.lang.Integer integer = (global::java.lang.Integer)this.edgeCosts.get(tsde);
			if (integer != null)
			{
				return integer.intValue();
			}
			// Same default of 15 as weights, but looked up in the separate cost map.
			return 15;
		}
		public virtual void Graph(global::com.soldetro.drawing.TSDGraph tsdg)
		{
			this.graph = tsdg;
		}
		public virtual void UseSeed(bool b)
		{
			int num = b ? 1 : 0;
			this.useSeed = (num != 0);
		}
		public virtual void ConstraintManager(global::com.soldetro.service.TSConstraintManager tscm)
		{
			this.constraintManager = tscm;
		}
		public virtual void PassCount(int i)
		{
			this.passCount = i;
		}
		public virtual int PassCount()
		{
			return this.passCount;
		}
		public virtual void SourceNodes(global::java.util.List l)
		{
			this.sourceNodes = l;
		}
		public virtual global::java.util.List SourceNodes()
		{
			return this.sourceNodes;
		}
		public virtual void TargetNodes(global::java.util.List l)
		{
			this.targetNodes = l;
		}
		public virtual global::java.util.List TargetNodes()
		{
			return this.targetNodes;
		}
		public virtual void FixedNodes(global::java.util.Set s)
		{
			this.fixedNodes = s;
		}
		public virtual void ExtraNodes(global::java.util.Set s)
		{
			this.extraNodes = s;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual global::java.util.Set ExtraNodes()
		{
			// Covers the case where ExtraNodes was never set or was set to null.
			global::java.util.Set set = this.extraNodes;
			if (set == null)
			{
				set = global::java.util.Collections.EMPTY_SET;
			}
			return set;
		}
		public virtual void Options(global::com.soldetro.common.LabelOptions labelOptions)
		{
			this.options = labelOptions;
		}
		public virtual global::com.soldetro.common.LabelOptions Options()
		{
			return this.options;
		}
		public virtual void Router(global::com.soldetro.common.EdgeRoutingPreprocessor preprocessor)
		{
			this.router = preprocessor;
		}
		public virtual global::com.soldetro.common.EdgeRoutingPreprocessor Router()
		{
			return this.router;
		}
		public virtual void NodeGroupA(global::java.util.List l)
		{
			this.nodeGroupA = l;
		}
		public virtual void NodeGroupB(global::java.util.List l)
		{
			this.nodeGroupB = l;
		}
		public virtual void NodeGroupC(global::java.util.List l)
		{
			this.nodeGroupC = l;
		}
		public virtual void NodeGroupD(global::java.util.List l)
		{
			this.nodeGroupD = l;
		}
		public virtual double TopMargin()
		{
			return this.topMargin;
		}
		public virtual void TopMargin(double d)
		{
			this.topMargin = d;
		}
		public virtual double BottomMargin()
		{
			return this.bottomMargin;
		}
		public virtual void BottomMargin(double d)
		{
			this.bottomMargin = d;
		}
		public virtual bool Converged()
		{
			return this.converged;
		}
		/// <summary>
		/// Converged has no constructor default, so it reads false until set.
		/// </summary>
		public virtual void Converged(bool b)
		{
			int num = b ? 1 : 0;
			this.converged = (num != 0);
		}
		public virtual double LeftWeight()
		{
			return this.leftWeight;
		}
		public virtual void LeftWeight(double d)
		{
			this.leftWeight = d;
		}
		public virtual double RightWeight()
		{
			return this.rightWeight;
		}
		public virtual void RightWeight(double d)
		{
			this.rightWeight = d;
		}
		public virtual double TopWeight()
		{
			return this.topWeight;
		}
		public virtual void TopWeight(double d)
		{
			this.topWeight = d;
		}
		public virtual double BottomWeight()
		{
			return this.bottomWeight;
		}
		public virtual void BottomWeight(double d)
		{
			this.bottomWeight = d;
		}
		public virtual void ExcludedNodes(global::java.util.List l)
		{
			this.excludedNodes = l;
		}
		public virtual void Offset(double d)
		{
			this.offset = d;
		}
		public virtual double Offset()
		{
			return this.offset;
		}
		/// <summary>
		/// Scale starts at 0.0, not 1.0, so reading it before it is set gives zero.
		/// </summary>
		public virtual void Scale(double d)
		{
			this.scale = d;
		}
		public virtual double Scale()
		{
			return this.scale;
		}
	}
}
