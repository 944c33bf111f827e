namespace com.soldetro.common
{
	// The members SugiyamaLayout.cs calls and does not hold.
	public partial class SugiyamaLayout
	{
		/// <summary>
		/// The grouped form of the swap test in SwapAdjacent: the blocks around positions k and k+1
		/// change places on fewer crossings, then on fewer sequence-neighbour violations, then on a
		/// smaller median distance. The left block is listed from k backwards, the right block from
		/// k+1 forwards; after a swap the slots keep their weights in increasing order.
		/// </summary>
		private bool SwapBlocks(java.util.List nodes, int k, java.util.List leftBlock, java.util.List rightBlock, int keepCrossings, int swapCrossings, double keepDistance, double swapDistance, int keepNeighbors, int swapNeighbors)
		{
			if (!(keepCrossings > swapCrossings || (keepCrossings == swapCrossings && keepNeighbors > swapNeighbors) || (keepCrossings == swapCrossings && keepNeighbors == swapNeighbors && keepDistance > swapDistance)))
			{
				return false;
			}
			int start = k - leftBlock.size() + 1;
			int count = leftBlock.size() + rightBlock.size();
			double[] weights = new double[count];
			for (int m = 0; m < count; m++)
			{
				weights[m] = ((LayoutNode) nodes.@get(start + m)).GetWeight();
			}
			int slot = start;
			for (int m = 0; m < rightBlock.size(); m++)
			{
				nodes.@set(slot++, rightBlock.@get(m));
			}
			for (int m = leftBlock.size() - 1; m >= 0; m--)
			{
				nodes.@set(slot++, leftBlock.@get(m));
			}
			for (int m = 0; m < count; m++)
			{
				((LayoutNode) nodes.@get(start + m)).SetWeight(weights[m]);
			}
			return true;
		}

		/// <summary>
		/// Prints every layer's node weights when DebugOutput is on.
		/// </summary>
		private void PrintLayers()
		{
			if (DebugOutput)
			{
				for (int layer = 0; layer < layeredGraph.GetLayerCount(); layer++)
				{
					java.lang.StringBuilder line = new java.lang.StringBuilder().append("layer ").append(layer).append(':');
					java.util.Iterator iterator = layeredGraph.GetLayer(layer).iterator();
					while (iterator.hasNext())
					{
						line.append(' ').append(((LayoutNode) iterator.next()).GetWeight());
					}
					com.soldetro.util.TSSystem.println(line.toString(), 1);
				}
			}
		}
	}
}
