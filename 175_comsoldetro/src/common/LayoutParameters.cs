/*
 * Holds layout settings: node and level spacing, a start and maximum level, weight and balance
 * scales, flags for ignoring sizes and allowing rotation, and integer weights for each node and
 * each edge. Both constructors set the same spacing and flag defaults and then call Initialize.
 * Initialize sets the level and weight-scale defaults and creates the two weight maps. A weight
 * absent from its map reads as 1, and ClearWeights empties both maps before delegating to the base
 * class.
 */
using com.soldetro.drawing;
using com.soldetro.service;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class LayoutParameters : LayoutSettings2
	{
		public LayoutParameters()
		{
			this.nodeSpacing = 10.0;
			this.levelSpacing = 50.0;
			this.ignoringSizes = false;
			this.balanceScale = 1.0;
			this.allowRotation = true;
			this.Initialize();
		}

		public virtual void SetNodeSpacing(double spacing)
		{
			this.nodeSpacing = spacing;
		}

		public virtual int GetNodeWeight(TSDNode node)
		{
			// A missing entry reads as 1, so a weight explicitly set to 1 cannot be told apart
			// from an unset one. Any other stored value, zero or negative included, is returned
			// unchanged; GetEdgeWeight2 follows the same rule.
			java.lang.Integer weight = (java.lang.Integer)this.nodeWeights.get(node);
			if (weight != null)
			{
				return weight.intValue();
			}
			return 1;
		}

		public virtual double GetNodeSpacing()
		{
			return this.nodeSpacing;
		}

		public virtual int GetEdgeWeight2(TSDEdge edge)
		{
			java.lang.Integer weight = (java.lang.Integer)this.edgeWeights.get(edge);
			if (weight != null)
			{
				return weight.intValue();
			}
			return 1;
		}

		public virtual void SetIgnoringSizes(bool ignoring)
		{
			this.ignoringSizes = ignoring;
		}

		public virtual double GetLevelSpacing()
		{
			return this.levelSpacing;
		}

		public virtual bool IsIgnoringSizes()
		{
			return this.ignoringSizes;
		}

		public virtual int GetStartLevel()
		{
			return this.startLevel;
		}

		public virtual int GetMaxLevel()
		{
			return this.maxLevel;
		}

		public virtual double GetWeightScale()
		{
			return this.weightScale;
		}

		public virtual double GetBalanceScale()
		{
			return this.balanceScale;
		}

		public virtual bool AllowsRotation()
		{
			return this.allowRotation;
		}

		public virtual void SetWeightScale(double scale)
		{
			this.weightScale = scale;
		}

		public virtual void SetBalanceScale(double scale)
		{
			this.balanceScale = scale;
		}

		public LayoutParameters(TSDGraph graph, TSConstraintManager constraintManager) : base(graph, constraintManager)
		{
			this.nodeSpacing = 10.0;
			this.levelSpacing = 50.0;
			this.ignoringSizes = false;
			this.balanceScale = 1.0;
			this.allowRotation = true;
			this.Initialize();
		}

		public virtual void SetMaxLevel(int level)
		{
			// Only positive values are kept. Zero or a negative level restores the default that
			// Initialize assigns, so SetMaxLevel(0) and SetMaxLevel(-5) both leave that default in
			// place.
			if (level > 0)
			{
				this.maxLevel = level;
			}
			else
			{
				this.maxLevel = 1073741823;
			}
		}

		public virtual void SetNodeWeight(TSDNode node, int weight)
		{
			this.nodeWeights.put(node, new java.lang.Integer(weight));
		}

		public virtual void SetLevelSpacing(double spacing)
		{
			this.levelSpacing = spacing;
		}

		public virtual void SetStartLevel(int level)
		{
			this.startLevel = level;
		}

		public virtual void SetEdgeWeight2(TSDEdge edge, int weight)
		{
			this.edgeWeights.put(edge, new java.lang.Integer(weight));
		}

		public virtual void SetAllowRotation(bool allow)
		{
			this.allowRotation = allow;
		}

		private void Initialize()
		{
			this.startLevel = 1;
			this.maxLevel = 1073741823;
			this.weightScale = 1.0;
			TSDGraph graph = this.Graph();
			// The maps are sized from the graph's node and edge counts when Graph() returns a
			// graph; otherwise they are created with the map's default size.
			if (graph != null)
			{
				this.nodeWeights = new TSHashMap(graph.numberOfNodes());
				this.edgeWeights = new TSHashMap(graph.numberOfEdges());
			}
			else
			{
				this.nodeWeights = new TSHashMap();
				this.edgeWeights = new TSHashMap();
			}
		}

		protected internal override void ClearWeights()
		{
			// The null checks skip any map that has not been created yet, and the base class is
			// cleared afterwards either way.
			if (this.nodeWeights != null)
			{
				this.nodeWeights.clear();
			}
			if (this.edgeWeights != null)
			{
				this.edgeWeights.clear();
			}
			base.ClearWeights();
		}

		internal java.util.Map nodeWeights;

		internal java.util.Map edgeWeights;

		private double nodeSpacing;

		private double levelSpacing;

		private bool ignoringSizes;

		private int startLevel;

		private int maxLevel;

		private double weightScale;

		private double balanceScale;

		private bool allowRotation;
	}
}
