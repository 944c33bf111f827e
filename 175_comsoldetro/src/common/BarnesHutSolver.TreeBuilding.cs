namespace com.soldetro.common
{
	// The tree building Solve relies on: a k-d tree over the nodes' positions (Score, Threshold)
	// whose inner nodes carry the summed Value, the Value-weighted centre and, in Key, the squared
	// diagonal of their bounding box (the distance below which ComputeForces opens them).
	public partial class BarnesHutSolver
	{
		/// <summary>
		/// Takes a node from the free list that ReleaseTree fills, or makes a new one, and clears it.
		/// </summary>
		private TreeNode CreateTreeNode()
		{
			TreeNode node = freeNodes;
			if (node != null)
			{
				freeNodes = node.Left;
			}
			else
			{
				node = new TreeNode();
			}
			node.Left = null;
			node.Right = null;
			node.Size = 0;
			node.Key = 0.0;
			node.Value = 0.0;
			node.ExtentX = 0.0;
			node.ExtentY = 0.0;
			node.Depth = 0.0;
			node.Children.clear();
			if (node.Children2 == null || node.Children2.Length < LeafCapacity)
			{
				node.Children2 = new LayoutNode4[LeafCapacity];
			}
			return node;
		}

		/// <summary>
		/// Fills node with the nodes in [low, high): up to LeafCapacity of them become its leaves,
		/// more are split at the median of the wider side of their bounding box into two subtrees.
		/// </summary>
		private void BuildTree(LayoutNode4[] nodes, int low, int high, TreeNode node)
		{
			double minX = double.PositiveInfinity;
			double maxX = double.NegativeInfinity;
			double minY = double.PositiveInfinity;
			double maxY = double.NegativeInfinity;
			double value = 0.0;
			double sumX = 0.0;
			double sumY = 0.0;
			for (int index = low; index < high; index++)
			{
				LayoutNode4 item = nodes[index];
				minX = System.Math.Min(minX, item.Score);
				maxX = System.Math.Max(maxX, item.Score);
				minY = System.Math.Min(minY, item.Threshold);
				maxY = System.Math.Max(maxY, item.Threshold);
				value += item.Value;
				sumX += item.Value * item.Score;
				sumY += item.Value * item.Threshold;
			}
			node.Value = value;
			if (value != 0.0)
			{
				node.Score = sumX / value;
				node.Threshold = sumY / value;
			}
			else
			{
				node.Score = (minX + maxX) / 2.0;
				node.Threshold = (minY + maxY) / 2.0;
			}
			double width = maxX - minX;
			double height = maxY - minY;
			node.Key = width * width + height * height;
			if (high - low <= LeafCapacity)
			{
				node.Size = high - low;
				for (int index = low; index < high; index++)
				{
					node.Children2[index - low] = nodes[index];
				}
			}
			else
			{
				int middle = width >= height ? SelectByScore(nodes, low, high) : SelectByThreshold(nodes, low, high);
				node.Left = CreateTreeNode();
				node.Right = CreateTreeNode();
				BuildTree(nodes, low, middle + 1, node.Left);
				BuildTree(nodes, middle + 1, high, node.Right);
			}
		}
	}
}
