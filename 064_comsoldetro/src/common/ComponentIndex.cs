/*
 * Stores a list of components and gives each graph node an integer order number through its
 * per-node wrappers. CreateNodeWrapper supplies CounterNodeInfo wrappers, and GetNodeValue and
 * SetNodeValue read and write their OrderNumber. CreateMap presizes the wrapper map from the
 * graph's node count, and GetDataName reports the list size.
 */
using com.soldetro.graph;
using java.util;

using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public class ComponentIndex : DescribedBase
	{
		private global::com.soldetro.util.TSDList components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComponentIndex() : base()
		{
			this.components = new global::com.soldetro.util.TSDList();
		}

		/// <summary>
		/// Returns the stored list itself, so callers that add to it change the count that
		/// GetDataName reports.
		/// </summary>
		public virtual global::java.util.List GetComponents()
		{
			return this.components;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override NodeBackedObject CreateNodeWrapper(TSNode node)
		{
			return new CounterNodeInfo(node, this);
		}

		/// <summary>
		/// The cast holds only while GetWrapper yields the CounterNodeInfo objects that
		/// CreateNodeWrapper builds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeValue(TSNode node)
		{
			return ((CounterNodeInfo)((GraphAlgorithmData)this).GetWrapper(node)).OrderNumber;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void SetNodeValue(TSNode node, int number)
		{
			((CounterNodeInfo)((GraphAlgorithmData)this).GetWrapper(node)).OrderNumber = number;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override Map CreateMap()
		{
			if (this.GetGraph() != null)
			{
				return new global::com.soldetro.util.TSHashMap(this.GetGraph().numberOfNodes());
			}
			return base.CreateMap();
		}

		/// <summary>
		/// With three components this yields a tab, then "component list has 3 components"; a null
		/// list counts as 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			int num;
			if (this.components != null)
			{
				num = this.components.size();
			}
			else
			{
				num = 0;
			}
			return new global::java.lang.StringBuilder().append("\tcomponent list has ").append(num).append(" components").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Clear()
		{
			base.Clear();
		}
	}
}
