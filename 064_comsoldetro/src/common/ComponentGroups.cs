/*
 * Holds two component lists, which start empty and are handed out as the same live objects, and
 * stores an integer component index for each node in a CounterNodeInfo wrapper. Node wrappers come
 * from CreateNodeWrapper, and the index accessors cast the wrapper back to that type. GetDataName
 * reports the sizes of both lists as text, counting a null list as 0.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class ComponentGroups : DescribedBase
	{
	    private TSDList components;
	    private TSDList edgeComponents;

	    public ComponentGroups()
		{
			components = new TSDList();
			edgeComponents = new TSDList();
		}

		internal override NodeBackedObject CreateNodeWrapper(TSNode tSNode)
		{
			return new CounterNodeInfo(tSNode, this);
		}

		public virtual int GetComponentIndex(TSNode node)
		{
			// The cast fails if the node's wrapper is not a CounterNodeInfo.
			CounterNodeInfo counterNodeInfo = (CounterNodeInfo)(object)GetWrapper(node);
			return counterNodeInfo.OrderNumber;
		}

		internal virtual void SetComponentIndex(TSNode node, int value)
		{
			CounterNodeInfo counterNodeInfo = (CounterNodeInfo)(object)GetWrapper(node);
			counterNodeInfo.OrderNumber = value;
		}

		public virtual List GetComponents()
		{
			// Returns the field itself rather than a copy, so callers fill or change it in place.
			return components;
		}

		public virtual List GetEdgeComponents()
		{
			return edgeComponents;
		}

		protected internal override string GetDataName()
		{
			int componentCount;
			if (components != null)
			{
				componentCount = components.size();
			}
			else
			{
				componentCount = 0;
			}
			int edgeComponentCount;
			if (edgeComponents != null)
			{
				edgeComponentCount = edgeComponents.size();
			}
			else
			{
				edgeComponentCount = 0;
			}
			return new StringBuilder().append("\tcomponent list has ").append(componentCount).append(" components")
				.append(TSSystem.eol)
				.append("\tedge component list has ")
				.append(edgeComponentCount)
				.append(" components")
				.toString();
		}
	}
}
