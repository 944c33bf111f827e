/*
 * Gathers labels from a graph, and optionally from its nested graphs, filters them, runs a
 * LabelLayoutTask over what remains, then refreshes the bounds of every graph it gathered from.
 * Run must cast the input into options before CollectLabels, which fills the graph set and label
 * list that Run and UpdateGraphBounds then share. When filtering leaves no labels, both the layout
 * step and the bounds update are skipped.
 */
using java.util;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;

namespace com.soldetro.common
{
	public class LabelCollector : GraphBoundElement
	{
		public LabelCollector()
		{
		}

		private void CollectLabels()
		{
			this.graphs = new NodeSet(this.GetGraph().getOwnerGraphManager().numberOfGraphs());
			this.graphs.add(this.GetGraph());
			// Nested graphs join the set only when IsCollapsed holds; otherwise only the graph
			// itself contributes labels.
			if (this.options.IsCollapsed())
			{
				NodeList nestedGraphs = new NodeList();
				TSNestingManager.buildAllNestedGraphList(this.GetGraph(), nestedGraphs, false);
				this.graphs.addAll(nestedGraphs);
			}
			this.labels = new NodeList();
			Iterator iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				TSDGraph graph = (TSDGraph)iterator.next();
				if (this.options.IsResizable())
				{
					this.labels.addAll(graph.buildNodeLabels(4096));
				}
				if (this.options.IsMovable())
				{
					this.labels.addAll(graph.buildEdgeLabels(4096));
				}
				if (this.options.IsSelectable())
				{
					this.labels.addAll(graph.buildConnectorLabels(4096));
				}
			}
			// Intergraph edges are fetched from the graph manager, not from the collected graphs.
			// Their labels are kept only when the edge's transform graph is one of the collected
			// graphs.
			if (this.options.IsMovable())
			{
				iterator = ((TSDGraphManager)this.GetGraph().getOwnerGraphManager()).buildIntergraphEdgesUnderAnchorGraph().iterator();
				while (iterator.hasNext())
				{
					TSDEdge edge = (TSDEdge)iterator.next();
					if (this.graphs.contains(((TSGEdge)edge).getTransformGraph()))
					{
						this.labels.addAll(edge.labels());
					}
				}
			}
			NodeSet excluded = new NodeSet(this.options.GetExcluded());
			iterator = this.labels.iterator();
			while (iterator.hasNext())
			{
				TSLabel label = (TSLabel)iterator.next();
				// A label is dropped if the options report it selected or if it is in the excluded
				// set. Removal goes through the iterator so the list can shrink while it is being
				// walked.
				if (((LabelStore)this.options).IsLabelSelected(label) || excluded.contains(label))
				{
					iterator.remove();
				}
			}
		}

		private void UpdateGraphBounds()
		{
			Iterator iterator = this.graphs.iterator();
			while (iterator.hasNext())
			{
				((TSDGraph)iterator.next()).updateBounds();
			}
		}

		protected internal override void Run()
		{
			this.options = (LabelOptions)this.GetInput();
			this.CollectLabels();
			if (!this.labels.isEmpty())
			{
				LabelLayoutTask task = new LabelLayoutTask();
				LayoutOptions5 layoutOptions = new LayoutOptions5();
				((GraphReference)layoutOptions).SetGraph(this.GetGraph());
				((LabelStore)layoutOptions).SetEnabled(this.options.IsEnabled());
				layoutOptions.SetItems(this.labels);
				layoutOptions.CopyLabelStates((LabelStore)this.options, this.labels);
				layoutOptions.SetScale(this.options.GetScale());
				task.Initialize((GraphObjectBase)layoutOptions);
				task.RunStep();
				// Runs after the layout step, so each collected graph, nested ones included, gets
				// its bounds recomputed once the task has placed the labels.
				this.UpdateGraphBounds();
			}
		}

		private LabelOptions options;

		private java.util.List labels;

		private java.util.Set graphs;
	}
}
