/*
 * Spreads out graph nodes by gathering their local bounds into a vector and running a rectangle
 * solver, scaled by the settings' spacing. Afterwards it writes bounds back for expanded nodes and
 * refreshes the graph's bounds.
 */
using com.soldetro.drawing;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class NodeBoundsUpdater : GraphBoundElement
	{
		protected internal override void Execute()
		{
			LayoutSettings5 settings = (LayoutSettings5)this.GetInput();
			List list;
			// An explicit node list wins, and otherwise every node of the settings' graph is used.
			if (settings.GetNodes() != null)
			{
				list = settings.GetNodes();
			}
			else
			{
				list = settings.Graph().nodes();
			}
			TSVector tSVector = new TSVector(list.size());
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				TSDNode tSDNode = (TSDNode)iterator.next();
				((List)tSVector).add(tSDNode.getLocalBounds());
			}
			SpreadOptions spreadOptions = new SpreadOptions();
			spreadOptions.SetScale(settings.GetSpacing());
			spreadOptions.SetRectangles(tSVector);
			RectangleLayoutSolver solver = new RectangleLayoutSolver();
			solver.Initialize((GraphObjectBase)spreadOptions);
			solver.RunStep();
			iterator = list.iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				// Only expanded nodes have their bounds re-applied through the internal setter.
				if (node.isExpanded())
				{
					node.setLocalBoundsInternal(node.getLocalBounds());
				}
			}
			// The graph may be unset when a node list was supplied, so bounds are refreshed only
			// when it exists.
			if (settings.Graph() != null)
			{
				settings.Graph().updateBounds();
			}
		}

		public NodeBoundsUpdater()
		{
		}
	}
}
