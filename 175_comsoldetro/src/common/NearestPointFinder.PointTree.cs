using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
	// The tree LoadPoints builds: a k-d tree whose nodes hold the bounding box of their points;
	// up to LeafCapacity points stay in a leaf, more are split at the median of the wider side.
	public partial class NearestPointFinder
	{
		private void BuildTree(TSConstPoint[] points, int low, int high, PointTreeNode node)
		{
			node.MinX = double.PositiveInfinity;
			node.MinY = double.PositiveInfinity;
			node.MaxX = double.NegativeInfinity;
			node.MaxY = double.NegativeInfinity;
			for (int index = low; index < high; index++)
			{
				node.MinX = System.Math.Min(node.MinX, points[index].getX());
				node.MaxX = System.Math.Max(node.MaxX, points[index].getX());
				node.MinY = System.Math.Min(node.MinY, points[index].getY());
				node.MaxY = System.Math.Max(node.MaxY, points[index].getY());
			}
			if (high - low <= LeafCapacity)
			{
				node.PointCount = high - low;
				node.Points = new TSConstPoint[node.PointCount];
				System.Array.Copy(points, low, node.Points, 0, node.PointCount);
			}
			else
			{
				int median = node.MaxX - node.MinX >= node.MaxY - node.MinY ? SelectByX(points, low, high) : SelectByY(points, low, high);
				node.PointCount = 0;
				node.LeftChild = new PointTreeNode();
				node.RightChild = new PointTreeNode();
				BuildTree(points, low, median + 1, node.LeftChild);
				BuildTree(points, median + 1, high, node.RightChild);
			}
		}
	}
}
