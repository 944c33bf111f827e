/*
 * Runs the settings' inner algorithm to get node components and merges every component whose nodes
 * share a non-null value into one group, then stores the groups in the output GroupResult. Nodes
 * whose value is null never cause a merge.
 */
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class NodeGroupingLayout : GraphBinding
	{
		public NodeGroupingLayout()
		{
		}

		/// <summary>
		/// Indexes each group under the values of its nodes, then builds the merged groups. Each
		/// non-empty group is copied and cleared, and for every value in the copy, all still
		/// non-empty groups under that value are appended and cleared. The walk restarts whenever
		/// the copy grows. For example, groups {a}, {b}, {c} with values 1, 1, 2 give [{a, b},
		/// {c}].
		/// </summary>
		protected internal virtual java.util.List GroupNodesByComponent(ItemListHolder3 components)
		{
			NodeList groups = new NodeList((java.util.Collection)components.GetItems());
			NodeValueLayout settings = (NodeValueLayout)this.GetInput();
			TSHashMap listsByValue = new TSHashMap(settings.GetGraph().numberOfNodes());
			java.util.Iterator groupIterator = ((java.util.List)groups).iterator();
			while (groupIterator.hasNext())
			{
				java.util.List group = (java.util.List)groupIterator.next();
				java.util.Iterator nodeIterator = group.iterator();
				while (nodeIterator.hasNext())
				{
					object value = settings.GetNodeValue((TSNode)nodeIterator.next());
					if (value != null)
					{
						java.util.List lists = (java.util.List)((java.util.Map)listsByValue).get(value);
						if (lists == null)
						{
							lists = new NodeList();
							((java.util.Map)listsByValue).put(value, lists);
						}
						lists.add(group);
					}
				}
			}
			TSArrayList result = new TSArrayList(((java.util.List)groups).size());
			java.util.Iterator mergeIterator = ((java.util.List)groups).iterator();
			while (mergeIterator.hasNext())
			{
				java.util.List group = (java.util.List)mergeIterator.next();
				if (!group.isEmpty())
				{
					NodeList merged = new NodeList((java.util.Collection)group);
					((java.util.List)result).add(merged);
					// Clearing the group means it is skipped when the outer loop reaches it later
					// or finds it under another value.
					group.clear();
					java.util.Iterator nodeIterator = ((java.util.List)merged).iterator();
					while (nodeIterator.hasNext())
					{
						object value = settings.GetNodeValue((TSNode)nodeIterator.next());
						if (value != null)
						{
							java.util.List lists = (java.util.List)((java.util.Map)listsByValue).get(value);
							bool changed = false;
							java.util.Iterator listIterator = lists.iterator();
							while (listIterator.hasNext())
							{
								java.util.List list = (java.util.List)listIterator.next();
								if (!list.isEmpty())
								{
									((java.util.List)merged).addAll((java.util.Collection)list);
									changed = true;
									list.clear();
								}
							}
							if (changed)
							{
								// Restarting over the grown list picks up the values of the nodes
								// just added; already-cleared lists add nothing on the second
								// visit.
								nodeIterator = ((java.util.List)merged).iterator();
							}
							lists.clear();
						}
					}
				}
			}
			return result;
		}

		protected internal virtual ItemListHolder3 ExecuteInnerLayout()
		{
			NodeValueLayout settings = (NodeValueLayout)this.GetInput();
			GraphBinding algorithm = settings.GetLayoutAlgorithm();
			algorithm.PropagateGraph(settings.GetGraph());
			algorithm.Run();
			return (ItemListHolder3)algorithm.GetOutput();
		}

		protected internal override void ExecuteLayout()
		{
			ItemListHolder3 components = this.ExecuteInnerLayout();
			java.util.List groups = this.GroupNodesByComponent(components);
			GroupResult result = (GroupResult)this.GetOutput();
			result.SetItems(groups);
		}
	}
}
