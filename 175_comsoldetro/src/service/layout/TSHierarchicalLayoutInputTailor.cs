/*
 * Reads and writes hierarchical layout options for a graph, its nodes and its edges, all kept in
 * the shared service input data under string keys. Enumeration options go through
 * setValidEnumeration and getValidEnumeration. Other values go through setOption and the
 * getOptionAs helpers, with no local range check before storing. Edge and node embedding are read
 * by checking the all-layouts key first, then the hierarchical key, then a default. That lookup
 * only reads and never writes back.
 */
using System;
using com.soldetro.drawing;
namespace com.soldetro.service.layout
{
	public class TSHierarchicalLayoutInputTailor : TSGeneralLayoutInputTailor
	{
		public TSHierarchicalLayoutInputTailor(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		public TSHierarchicalLayoutInputTailor(TSServiceInputData tssid, TSDGraph tsdg)
			: base(tssid, tsdg)
		{
		}

		/// <summary>
		/// Constant and proportional node spacing are kept under separate keys; this class reads
		/// and writes each one on its own and does not choose between them.
		/// </summary>
		public virtual double getConstantHorizontalSpacingBetweenNodes()
		{
			return getOptionAsDouble(getGraph(), "layout:hierarchical:graph:constantHorizontalSpacingBetweenNodes");
		}

		public virtual double getConstantVerticalSpacingBetweenNodes()
		{
			return getOptionAsDouble(getGraph(), "layout:hierarchical:graph:constantVerticalSpacingBetweenNodes");
		}

		public virtual double getHorizontalSpacingBetweenEdges()
		{
			return getOptionAsDouble(getGraph(), "layout:hierarchical:graph:horizontalSpacingBetweenEdges");
		}

		/// <summary>
		/// Read through getValidEnumeration like the other int options here, so it pairs with
		/// setValidEnumeration in setLevelDirection.
		/// </summary>
		public virtual int getLevelDirection()
		{
			return getValidEnumeration(getGraph(), "layout:hierarchical:graph:levelDirection");
		}

		public virtual bool getOrthogonalRouting()
		{
			return getOptionAsBoolean(getGraph(), "layout:hierarchical:graph:orthogonalRouting");
		}

		public virtual double getVerticalSpacingBetweenEdges()
		{
			return getOptionAsDouble(getGraph(), "layout:hierarchical:graph:verticalSpacingBetweenEdges");
		}

		public virtual int getBackwardEdgeMode()
		{
			return getValidEnumeration(getGraph(), "layout:hierarchical:graph:backwardEdgeMode");
		}

		public virtual double getEdgeSpacing()
		{
			return getOptionAsDouble(getGraph(), "layout:hierarchical:graph:edgeSpacing");
		}

		/// <summary>
		/// The all-layouts key wins. The hierarchical key is consulted only when the first key is
		/// missing or is not a java.lang.Boolean, and the getOptionAsBoolean default comes last.
		/// Unlike the circular and symmetric tailors, a fallback value is not copied back.
		/// </summary>
		public override bool getEmbedded(TSDEdge tsde)
		{
			object value = getInputData().getValue(tsde, "layout:all:edge:embedded");
			object value2 = getInputData().getValue(tsde, "layout:hierarchical:edge:embedded");
			bool result;
			if (value != null && value is java.lang.Boolean)
			{
				result = ((java.lang.Boolean)value).booleanValue();
			}
			else if (value2 != null && value2 is java.lang.Boolean)
			{
				result = ((java.lang.Boolean)value2).booleanValue();
			}
			else
			{
				result = getOptionAsBoolean(tsde, "layout:all:edge:embedded");
			}
			return result;
		}

		/// <summary>
		/// Same three-step order for nodes: with the all-layouts key unset and the hierarchical key
		/// true, the result is true and nothing is written.
		/// </summary>
		public override bool getEmbedded(TSDNode tsdn)
		{
			object value = getInputData().getValue(tsdn, "layout:all:node:embedded");
			object value2 = getInputData().getValue(tsdn, "layout:hierarchical:node:embedded");
			bool result;
			if (value != null && value is java.lang.Boolean)
			{
				result = ((java.lang.Boolean)value).booleanValue();
			}
			else if (value2 != null && value2 is java.lang.Boolean)
			{
				result = ((java.lang.Boolean)value2).booleanValue();
			}
			else
			{
				result = getOptionAsBoolean(tsdn, "layout:all:node:embedded");
			}
			return result;
		}

		public virtual bool getKeepNodeSizes()
		{
			return getOptionAsBoolean(getGraph(), "layout:hierarchical:graph:keepNodeSizes");
		}

		public virtual int getLevelAlignment()
		{
			return getValidEnumeration(getGraph(), "layout:hierarchical:graph:levelAlignment");
		}

		public virtual double getProportionalHorizontalSpacingBetweenNodes()
		{
			return getOptionAsDouble(getGraph(), "layout:hierarchical:graph:proportionalHorizontalSpacingBetweenNodes");
		}

		public virtual double getProportionalVerticalSpacingBetweenNodes()
		{
			return getOptionAsDouble(getGraph(), "layout:hierarchical:graph:proportionalVerticalSpacingBetweenNodes");
		}

		public virtual int getQuality()
		{
			return getValidEnumeration(getGraph(), "layout:hierarchical:graph:quality");
		}

		public virtual bool getUndirected()
		{
			return getOptionAsBoolean(getGraph(), "layout:hierarchical:graph:undirected");
		}

		public virtual bool getVariableLevelSpacing()
		{
			return getOptionAsBoolean(getGraph(), "layout:hierarchical:graph:variableLevelSpacing");
		}

		/// <summary>
		/// Passes this tailor's style code 1 to the base setLayoutStyle.
		/// </summary>
		public override void setAsCurrentLayoutStyle()
		{
			setLayoutStyle(1);
		}

		/// <summary>
		/// Stored as a boxed double with no range check here, so any value, negative included,
		/// reaches the input data.
		/// </summary>
		public virtual void setConstantHorizontalSpacingBetweenNodes(double d)
		{
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:constantHorizontalSpacingBetweenNodes", (object)d);
		}

		public virtual void setProportionalHorizontalSpacingBetweenNodes(double d)
		{
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:proportionalHorizontalSpacingBetweenNodes", (object)d);
		}

		public virtual void setConstantVerticalSpacingBetweenNodes(double d)
		{
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:constantVerticalSpacingBetweenNodes", (object)d);
		}

		public virtual void setProportionalVerticalSpacingBetweenNodes(double d)
		{
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:proportionalVerticalSpacingBetweenNodes", (object)d);
		}

		/// <summary>
		/// Edge spacing has horizontal, vertical and general keys, each stored independently by its
		/// own setter.
		/// </summary>
		public virtual void setHorizontalSpacingBetweenEdges(double d)
		{
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:horizontalSpacingBetweenEdges", (object)d);
		}

		public virtual void setVerticalSpacingBetweenEdges(double d)
		{
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:verticalSpacingBetweenEdges", (object)d);
		}

		public virtual void setEdgeSpacing(double d)
		{
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:edgeSpacing", (object)d);
		}

		/// <summary>
		/// The int round trip returns b unchanged before it is boxed for setOption.
		/// </summary>
		public virtual void setVariableLevelSpacing(bool b)
		{
			int i = b ? 1 : 0;
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:variableLevelSpacing", i != 0);
		}

		/// <summary>
		/// Unlike the circular tailor, there is no local 0 to 2 check before setValidEnumeration.
		/// </summary>
		public virtual void setQuality(int i)
		{
			setValidEnumeration(getGraph(), "layout:hierarchical:graph:quality", i);
		}

		public virtual void setKeepNodeSizes(bool b)
		{
			int i = b ? 1 : 0;
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:keepNodeSizes", i != 0);
		}

		public virtual void setOrthogonalRouting(bool b)
		{
			int i = b ? 1 : 0;
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:orthogonalRouting", i != 0);
		}

		public virtual void setUndirected(bool b)
		{
			int i = b ? 1 : 0;
			getInputData().setOption(getGraph(), "layout:hierarchical:graph:undirected", i != 0);
		}

		/// <summary>
		/// Level alignment, level direction and backward edge mode are all stored through
		/// setValidEnumeration and read back through getValidEnumeration.
		/// </summary>
		public virtual void setLevelAlignment(int i)
		{
			setValidEnumeration(getGraph(), "layout:hierarchical:graph:levelAlignment", i);
		}

		public virtual void setLevelDirection(int i)
		{
			setValidEnumeration(getGraph(), "layout:hierarchical:graph:levelDirection", i);
		}

		public virtual void setBackwardEdgeMode(int i)
		{
			setValidEnumeration(getGraph(), "layout:hierarchical:graph:backwardEdgeMode", i);
		}
	}
}
