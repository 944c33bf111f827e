/*
 * Builds a Delaunay triangulation over the column and row positions of grid cells and turns it
 * into a graph with one node per distinct position and one edge per triangle side between two cell
 * positions. Execute reads the cell list from a PointDataSource, Triangulate encloses the cells in
 * a padded rectangle of two triangles, and each cell is inserted by a sampled walk (Locate,
 * LocateFrom) followed by cavity carving and re-fanning in InsertPoint. Released triangles stay in
 * the shared triangle list, flagged as removed, and are chained into a free list that
 * AllocateTriangle reuses, so every pass over the list must skip them. Alongside sit an abstract
 * builder that records, per graph, the connectors it creates or moves so RefreshConnectors can
 * undo them, and a layout edge type that caches its open ends and a hash.
 */
using System;

namespace com.soldetro.common
{
	using TSHashMap = com.soldetro.util.TSHashMap;


	public class DelaunayTriangulator : AlgorithmBase
	{

		/// <summary>
		/// The number of points in the point set so far. </summary>
		private int pointCount;

		/// <summary>
		/// The current bound on the number of points. </summary>
		private int pointBound;

		/// <summary>
		/// The current bound raised to the third power. </summary>
		private int pointBoundCubed;

		/// <summary>
		/// The last triangle visited while locating a point. </summary>
		private Triangle lastTriangle;

		/// <summary>
		/// Container of all triangles created so far. </summary>
		private java.util.List triangles;

		/// <summary>
		/// Cyclic successor of a corner (0→1, 1→2, 2→0); the side from points[i] to
		/// points[nextIndex[i]] is the side shared with neighbors[i].
		/// </summary>
		private int[] nextIndex;

		/// <summary>
		/// Cyclic predecessor (0→2, 1→0, 2→1); with nextIndex it names the two corners other than a
		/// given one.
		/// </summary>
		private int[] previousIndex;

		/// <summary>
		/// Head of the list of released triangles that can be reused. </summary>
		private Triangle freeTriangles;

		/// <summary>
		/// Maps points and cells to graph nodes, and nodes back to cells. </summary>
		private java.util.Map nodeMap;

		/// <summary>
		/// Utility for generating random numbers. </summary>
		private RandomCoordinates random;

		public DelaunayTriangulator()
		{
			pointBound = 1;
			pointBoundCubed = 1;
			random = new RandomCoordinates();
			nextIndex = new int[3];
			nextIndex[0] = 1;
			nextIndex[1] = 2;
			nextIndex[2] = 0;

			previousIndex = new int[3];
			previousIndex[0] = 2;
			previousIndex[1] = 0;
			previousIndex[2] = 1;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// InsertPoint gives null only when LocateFrom walked onto a corner with these coordinates,
		/// and lastTriangle is then the triangle holding it, so scanning its three corners yields
		/// the existing instance; reusing that instance makes repeated cells share one graph node.
		/// </summary>
		private GridPoint FindOrInsertPoint(int x, int y)
		{
			GridPoint point = this.InsertPoint(x, y);
			if (point != null)
			{
				return point;
			}
			Triangle triangle = this.lastTriangle;
			for (int index = 0; index < 3; index++)
			{
				if (triangle.points[index].x == x && triangle.points[index].y == y)
				{
					return triangle.points[index];
				}
			}
			return null;
		}

		private com.soldetro.graph.PrinoVan Triangulate(java.util.List cells)
		{
			this.triangles = (new com.soldetro.util.TSArrayList(cells.size() * 2 + 2));
			// All insertion state is reset here, so the same instance can triangulate a new cell
			// list.
			pointCount = 0;
			pointBound = 1;
			pointBoundCubed = 1;
			lastTriangle = null;
			freeTriangles = null;
			com.soldetro.graph.PrinoVan prinovan = new com.soldetro.graph.PrinoVan();
			// An empty list yields an empty graph and leaves nodeMap untouched, which after Reset
			// means null.
			if (cells.isEmpty())
			{
				return prinovan;
			}
			java.util.Iterator iterator = cells.iterator();
			GridCell cell = (GridCell)iterator.next();
			int minX = cell.GetColumn();
			int maxX = cell.GetColumn();
			int minY = cell.GetRow();
			int maxY = cell.GetRow();
			while (iterator.hasNext())
			{
				GridCell other = (GridCell)iterator.next();
				minX = java.lang.Math.min(minX, other.GetColumn());
				maxX = java.lang.Math.max(maxX, other.GetColumn());
				minY = java.lang.Math.min(minY, other.GetRow());
				maxY = java.lang.Math.max(maxY, other.GetRow());
			}
			// The rectangle extends one full width and height beyond the cells on every side, so
			// no cell lies on its outer sides; columns 0..9 and rows 0..4 give width 10, height 5
			// and corners (-10,-5) and (19,9).
			int width = maxX - minX + 1;
			int height = maxY - minY + 1;
			this.CreateBoundingTriangles(minX - width, minY - height, maxX + width, maxY + height);
			// Keys are each GridPoint and each cell, mapped to a node, and each node, mapped back
			// to a cell; with repeated positions a node maps to the last such cell, and rectangle
			// corners get no entry.
			this.nodeMap = new TSHashMap(cells.size() * 2 + 2);
			iterator = cells.iterator();
			while (iterator.hasNext())
			{
				cell = (GridCell)iterator.next();
				GridPoint point = this.FindOrInsertPoint(cell.GetColumn(), cell.GetRow());
				// GridPoint has no equality override here, so lookup is by instance and relies on
				// FindOrInsertPoint returning the same object for a repeated position.
				com.soldetro.graph.TSNode tsnode = (com.soldetro.graph.TSNode)this.nodeMap.get(point);
				if (tsnode == null)
				{
					tsnode = prinovan.addNode();
					this.nodeMap.put(point, tsnode);
				}
				this.nodeMap.put(cell, tsnode);
				this.nodeMap.put(tsnode, cell);
			}
			// Only live triangles whose three corners all have nodes add edges; a triangle
			// touching a rectangle corner finds null for it and is skipped.
			for (iterator = this.triangles.iterator(); iterator.hasNext();)
			{
				Triangle triangle = (Triangle)iterator.next();
				if (!triangle.isRemoved)
				{
					com.soldetro.graph.TSNode tsnode2 = (com.soldetro.graph.TSNode)this.nodeMap.get(triangle.points[0]);
					com.soldetro.graph.TSNode tsnode = (com.soldetro.graph.TSNode)this.nodeMap.get(triangle.points[1]);
					com.soldetro.graph.TSNode tsnode3 = (com.soldetro.graph.TSNode)this.nodeMap.get(triangle.points[2]);
					if (tsnode2 != null && tsnode != null && tsnode3 != null)
					{
						// Each side is added only when hasEdge reports none between its nodes,
						// because a side shared by two live triangles is visited twice.
						if (!prinovan.hasEdge(tsnode, tsnode2))
						{
							prinovan.addEdge(tsnode2, tsnode);
						}
						if (!prinovan.hasEdge(tsnode3, tsnode))
						{
							prinovan.addEdge(tsnode, tsnode3);
						}
						if (!prinovan.hasEdge(tsnode2, tsnode3))
						{
							prinovan.addEdge(tsnode3, tsnode2);
						}
					}
				}
			}
			return prinovan;
		}

		/// <summary>
		/// Keeps pointBound near the cube root of pointCount, which sets how many samples Locate
		/// takes. From zero points, the third call sees 2 &gt; 1 and raises the bound to 2 (cube
		/// 8); the tenth call sees 9 &gt; 8 and raises it to 3.
		/// </summary>
		private GridPoint CreatePoint(int x, int y)
		{
			GridPoint point = new GridPoint(x, y);
			if (pointCount > pointBoundCubed)
			{
				this.pointBound++;
				this.pointBoundCubed = this.pointBound * this.pointBound * this.pointBound;
			}
			this.pointCount++;
			return point;
		}

		/// <summary>
		/// Samples pointBound random indices into the triangle list, which still holds removed
		/// triangles; those samples are skipped, and the loop runs past pointBound until one live
		/// triangle is found. The live sample whose integer-rounded centroid is nearest to (x, y)
		/// in Manhattan distance starts the walk.
		/// </summary>
		private Triangle Locate(int x, int y)
		{
			int bestDistance = int.MaxValue;
			int bestIndex = -1;
			for (int sample = 0; sample < this.pointBound || bestIndex == -1; sample++)
			{
				int index = random.nextInt(this.triangles.size());
				Triangle triangle = (Triangle)this.triangles.get(index);
				if (!triangle.isRemoved)
				{
					GridPoint first = triangle.points[0];
					int centerX = (first.x + triangle.points[1].x + triangle.points[2].x) / 3;
					int centerY = (first.y + triangle.points[1].y + triangle.points[2].y) / 3;
					int distance = java.lang.Math.abs(centerX - x) + java.lang.Math.abs(centerY - y);
					if (distance < bestDistance)
					{
						bestDistance = distance;
						bestIndex = index;
					}
				}
			}
			return this.LocateFrom(x, y, (Triangle)this.triangles.get(bestIndex));
		}

		/// <summary>
		/// Walks across sides toward (x, y) until a triangle has the position on the inner side of
		/// both tested sides, returning null when it equals a corner met on the way. Orientation is
		/// negated, so a positive value means outside that side. corner holds the index of the side
		/// just entered through, which is not tested again.
		/// </summary>
		private Triangle LocateFrom(int x, int y, Triangle triangle)
		{
			int corner = 0;
			GridPoint first = triangle.points[corner];
			GridPoint second = triangle.points[this.nextIndex[corner]];
			// No side has been crossed yet, so side 0 is tested here: on or beyond it, corner
			// becomes 1 and the loop tests sides 2 and 0; otherwise sides 1 and 2 are tested.
			long orientation = -this.Orientation(first.x, first.y, second.x, second.y, x, y);
			if (orientation >= 0)
			{
				corner++;
			}
			for (;;)
			{
				// Set on every step so that after a null return it is the triangle with the
				// matching corner.
				this.lastTriangle = triangle;
				first = triangle.points[this.nextIndex[corner]];
				second = triangle.points[this.previousIndex[corner]];
				GridPoint third = triangle.points[corner];
				long firstSide = -this.Orientation(first.x, first.y, second.x, second.y, x, y);
				long secondSide = -this.Orientation(second.x, second.y, third.x, third.y, x, y);
				int edge;
				// The larger value marks the side the position is further outside of; if even that
				// one is at most zero, the position is inside or on both tested sides.
				if (firstSide > secondSide)
				{
					if (firstSide <= 0L)
					{
						if (firstSide != 0L)
						{
							return triangle;
						}
						// A zero value means the position lies on that side's line: matching an
						// endpoint is a duplicate, otherwise the walk crosses that side.
						if (x == first.x && y == first.y)
						{
							return null;
						}
						if (x == second.x && y == second.y)
						{
							return null;
						}
					}
					edge = this.nextIndex[corner];
				}
				else
				{
					if (secondSide <= 0L)
					{
						if (secondSide != 0L)
						{
							return triangle;
						}
						if (x == third.x && y == third.y)
						{
							return null;
						}
						if (x == second.x && y == second.y)
						{
							return null;
						}
					}
					edge = this.previousIndex[corner];
				}
				// Outside both sides, the sign of the dot product of (second minus position) with
				// (third minus first) picks which side to cross.
				if (firstSide > 0L && secondSide > 0L)
				{
					if (((long)second.x - (long)x) * (third.x - first.x) + ((long)second.y - (long)y) * (third.y - first.y) < 0L)
					{
						edge = this.previousIndex[corner];
					}
					else
					{
						edge = this.nextIndex[corner];
					}
				}
				// In the neighbour, corner becomes the shared side's index there; neighbours are
				// null only across the rectangle's outer sides, and every cell lies strictly
				// inside it.
				corner = triangle.neighborIndices[edge];
				triangle = triangle.neighbors[edge];
			}
		}

		/// <summary>
		/// Removes the containing triangle and each neighbour whose circumcircle holds the new
		/// point, then fills the hole with a fan of triangles around it. Returns null and creates
		/// nothing when the position is already a corner.
		/// </summary>
		private GridPoint InsertPoint(int x, int y)
		{
			Triangle triangle = this.Locate(x, y);
			if (triangle == null)
			{
				return null;
			}
			GridPoint point = CreatePoint(x, y);
			// The hole's boundary is a singly linked list in corner order, one node per boundary
			// side; each pass allocates a spare next node, and the last spare is cut off after the
			// loop.
			QueueNode head = new QueueNode();
			QueueNode current = head;
			QueueNode last = null;
			for (int index = 0; index < 3; index++)
			{
				QueueNode following = new QueueNode();
				current.next = following;
				current.point = triangle.points[index];
				current.triangle = triangle.neighbors[index];
				current.edgeIndex = triangle.neighborIndices[index];
				last = current;
				current = following;
			}
			last.next = null;
			// The three sides were copied into the list first, which matters because release
			// reuses neighbors[0] as the free-list link.
			this.ReleaseTriangle(triangle);
			current = head;
			// A node advances only when its outer triangle is null or fails InCircle. Otherwise
			// that triangle is removed and the node's side A→B is replaced in place by A→C and
			// C→B; the shared side runs B→A in the removed triangle, so points[nextIndex[edge]] is
			// A and points[previousIndex[edge]] is C. The node is then tested again for A→C.
			while (current != null)
			{
				QueueNode node = current;
				triangle = node.triangle;
				int edge = node.edgeIndex;
				if (triangle != null && this.InCircle(triangle.points[0], triangle.points[1], triangle.points[2], point))
				{
					QueueNode inserted = new QueueNode();
					inserted.point = triangle.points[this.previousIndex[edge]];
					inserted.triangle = triangle.neighbors[this.previousIndex[edge]];
					inserted.edgeIndex = triangle.neighborIndices[this.previousIndex[edge]];
					inserted.next = node.next;
					node.point = triangle.points[this.nextIndex[edge]];
					node.triangle = triangle.neighbors[this.nextIndex[edge]];
					node.edgeIndex = triangle.neighborIndices[this.nextIndex[edge]];
					node.next = inserted;
					this.ReleaseTriangle(triangle);
				}
				else
				{
					current = current.next;
				}
			}
			// The fan is built only after the whole boundary is known, because AllocateTriangle
			// returns the triangles just released. Each node yields (node.point, next node's
			// point, new point), and every point, neighbour and index slot is written, so nothing
			// from a reused triangle survives.
			current = head;
			Triangle created = this.AllocateTriangle();
			Triangle firstCreated = created;
			while (current != null)
			{
				QueueNode node = current;
				Triangle neighbor = node.triangle;
				int edge = node.edgeIndex;
				created.points[0] = node.point;
				created.points[2] = point;
				created.neighbors[0] = neighbor;
				created.neighborIndices[0] = edge;
				// The outer triangle's side now borders side 0 of the new triangle.
				if (neighbor != null)
				{
					neighbor.neighbors[edge] = created;
					neighbor.neighborIndices[edge] = 0;
				}
				// Side 1 meets side 2 of the following fan triangle and side 2 meets side 1 of the
				// previous one.
				created.neighborIndices[1] = 2;
				created.neighborIndices[2] = 1;
				current = node.next;
				if (current != null)
				{
					Triangle nextTriangle = this.AllocateTriangle();
					created.neighbors[1] = nextTriangle;
					nextTriangle.neighbors[2] = created;
					created.points[1] = current.point;
					created = nextTriangle;
				}
				else
				{
					// The last triangle closes the ring onto the first triangle and the first
					// boundary corner.
					created.neighbors[1] = firstCreated;
					firstCreated.neighbors[2] = created;
					created.points[1] = head.point;
				}
			}
			return point;
		}

		/// <summary>
		/// Pops the free list, linked through neighbors[0], or else creates a triangle and appends
		/// it to triangles; a reused triangle keeps its old fields until the caller overwrites
		/// them.
		/// </summary>
		private Triangle AllocateTriangle()
		{
			Triangle triangle;
			if (this.freeTriangles == null)
			{
				triangle = new Triangle();
				this.triangles.add(triangle);
				return triangle;
			}
			triangle = this.freeTriangles;
			this.freeTriangles = triangle.neighbors[0];
			triangle.isRemoved = false;
			return triangle;
		}

		/// <summary>
		/// Splits the rectangle along the lower-right to upper-left diagonal into two triangles
		/// whose corners give positive Orientation; each neighbours the other across the diagonal
		/// (side 1 of first, side 2 of second), and outer sides keep null neighbours.
		/// </summary>
		private void CreateBoundingTriangles(int x1, int y1, int x2, int y2)
		{
			GridPoint lowerLeft = this.CreatePoint(x1, y1);
			GridPoint upperLeft = this.CreatePoint(x1, y2);
			GridPoint lowerRight = this.CreatePoint(x2, y1);
			GridPoint upperRight = this.CreatePoint(x2, y2);
			Triangle first = this.AllocateTriangle();
			Triangle second = this.AllocateTriangle();
			first.points[0] = lowerLeft;
			first.points[1] = lowerRight;
			first.points[2] = upperLeft;
			first.neighbors[1] = second;
			first.neighborIndices[1] = 2;
			second.points[0] = lowerRight;
			second.points[1] = upperRight;
			second.points[2] = upperLeft;
			second.neighbors[2] = first;
			second.neighborIndices[2] = 1;
		}

		/// <summary>
		/// Twice the signed area of p, q, r: positive when r is left of p→q with y growing upward,
		/// zero when collinear; p=(0,0), q=(1,0), r=(0,1) gives 1.
		/// </summary>
		private long Orientation(int xp, int yp, int xq, int yq, int xr, int yr)
		{
			return (long)(xq - xp) * (long)(yr - yp) - (long)(yq - yp) * (long)(xr - xp);
		}

		/// <summary>
		/// Incircle determinant with point moved to the origin: for corners with positive
		/// Orientation it is positive when point lies strictly inside their circumcircle, and a
		/// point on the circle counts as outside. For (0,0), (2,0), (0,2) and point (1,1) it is 0 +
		/// 4 + 4 = 8, so inside.
		/// </summary>
		private bool InCircle(GridPoint first, GridPoint second, GridPoint third, GridPoint point)
		{
			double ax = first.x - point.x;
			double bx = second.x - point.x;
			double cx = third.x - point.x;
			double ay = first.y - point.y;
			double by = second.y - point.y;
			double cy = third.y - point.y;
			double bxcy = bx * cy;
			double cxby = cx * by;
			double firstLength = ax * ax + ay * ay;
			double cxay = cx * ay;
			double axcy = ax * cy;
			double secondLength = bx * bx + by * by;
			double axby = ax * by;
			double bxay = bx * ay;
			double thirdLength = cx * cx + cy * cy;
			double determinant = firstLength * (bxcy - cxby) + secondLength * (cxay - axcy) + thirdLength * (axby - bxay);
			return determinant > 0.0;
		}

		/// <summary>
		/// The triangle stays in triangles, which is why Locate and Triangulate check isRemoved.
		/// </summary>
		private void ReleaseTriangle(Triangle triangle)
		{
			triangle.isRemoved = true;
			triangle.neighbors[0] = freeTriangles;
			freeTriangles = triangle;
		}

		protected internal override void Execute()
		{
			// The input's list must hold GridCell objects, since Triangulate casts each element.
			PointDataSource source = (PointDataSource)GetInput();
			com.soldetro.graph.PrinoVan prinovan = Triangulate(source.GetPoints());
			GraphNodeMapping mapping = new GraphNodeMapping();
			mapping.SetGraph(prinovan);
			// The mapping receives the map object this instance still holds.
			mapping.SetNodeMap(this.nodeMap);
			SetOutput(mapping);
		}

		[IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void Reset()
		{
			// Drops the map instead of clearing its entries, because a mapping built earlier may
			// still hold this same map; the next run builds a new one.
			if (this.nodeMap != null)
			{
				this.nodeMap = null;
			}
			base.Reset();
		}
	}

	/// <summary>
	/// One side of the hole's boundary in InsertPoint: point is the side's first corner, triangle
	/// the triangle beyond it (null on the rectangle's outer sides), edgeIndex that side's index
	/// inside triangle.
	/// </summary>
	internal class QueueNode : java.lang.Object
	{

		internal GridPoint point;

		internal Triangle triangle;

		internal int edgeIndex;

		internal QueueNode next;

		internal QueueNode()
		{
		}
	}

	/// <summary>
	/// GetPoints returns the held list itself, and SetPoints stores the given list without copying.
	/// </summary>
	public class PointDataSource : GraphObjectBase
	{

		private java.util.List points;

		public PointDataSource()
		{
			points = new NodeList();
			GC.KeepAlive(this);
		}

		public virtual java.util.List GetPoints()
		{
			return points;
		}

		public virtual void SetPoints(java.util.List list)
		{
			points = list;
		}
	}

	/// <summary>
	/// neighbors[i] lies across the side from points[i] to points[nextIndex[i]], and
	/// neighborIndices[i] is that side's index inside the neighbour, so the back-link is
	/// neighbors[i].neighbors[neighborIndices[i]].
	/// </summary>
	internal class Triangle : java.lang.Object
	{

		internal Triangle()
		{
			this.points = (new GridPoint[3]);
			this.neighbors = (new Triangle[3]);
			this.neighborIndices = new int[3];
		}

		internal GridPoint[] points;

		internal Triangle[] neighbors;

		internal int[] neighborIndices;

		/// <summary>
		/// True while on the free list, where neighbors[0] is the next free triangle rather than a
		/// neighbour.
		/// </summary>
		internal bool isRemoved;
	}

	internal class GridPoint : java.lang.Object
	{

		internal int x;

		internal int y;

		internal GridPoint(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		internal GridPoint()
		{
		}
	}

	/// <summary>
	/// An abstract base class for an algorithm that uses edges to create connectors for an
	/// edge.
	/// </summary>
	public abstract class EdgeConnectorBuilder : java.lang.Object
	{

		/// <summary>
		/// Lists of connectors this builder added, one per graph, which RefreshConnectors discards.
		/// </summary>
		private java.util.Map createdConnectors;

		/// <summary>
		/// Lists of existing connectors whose centres this builder changed, one per graph.
		/// </summary>
		private java.util.Map movedConnectors;

		/// <summary>
		/// Returns the codes of the sides on which to place the connector closest to the source node. See
		/// <seealso cref="com.soldetro.drawing.TSSide"/> for a list of codes.
		/// </summary>
		/// <param name="tsde"> The edge for the source of which to get the connector side codes. </param>
		/// <returns> A combination of the codes: <code>LEFT</code>, <code>RIGHT</code>, <code>TOP</code>, and
		/// <code>BOTTOM</code>. </returns>
		/// <seealso cref= com.soldetro.drawing.TSSide </seealso>
		protected internal abstract int GetSourceSide(com.soldetro.drawing.TSDEdge tsde);

		protected internal abstract void ApplyConnectors(bool source, java.util.List connectors, com.soldetro.drawing.TSDGraph tsdg);

		/// <summary>
		/// Returns the codes of the sides on which to place the connector closest to the target node. See
		/// <seealso cref="com.soldetro.drawing.TSSide"/> for a list of codes.
		/// </summary>
		/// <param name="tsde"> The edge for the target of which to get the connector side codes. </param>
		/// <returns> A combination of the codes: <code>LEFT</code>, <code>RIGHT</code>, <code>TOP</code>, and
		/// <code>BOTTOM</code>. </returns>
		/// <seealso cref= com.soldetro.drawing.TSSide </seealso>
		protected internal abstract int GetTargetSide(com.soldetro.drawing.TSDEdge tsde);

		protected internal abstract bool IsConnectorValid(com.soldetro.drawing.TSConnector tsc);

		/// <summary>
		/// Clears the record of created connectors.
		/// </summary>
		public virtual void Clear()
		{
			// Only the created record is cleared; movedConnectors keep their lists.
			this.createdConnectors.clear();
		}

		public EdgeConnectorBuilder()
		{
			createdConnectors = new TSHashMap();
			this.movedConnectors = new TSHashMap();
		}

		/// <summary>
		/// Gives null when the chosen end already has a connector. Side bits move the point half
		/// the node size: bit 1 to −x, 2 to +x, 8 to +y, 4 to −y. Bits 1 and 8 give (cx − w/2, cy +
		/// h/2), a corner; bits 1 and 2 alone cancel and give null.
		/// </summary>
		private com.soldetro.drawing.geometry.TSConstPoint ComputeConnectorCenter(com.soldetro.drawing.TSDEdge tsde, bool source)
		{
			com.soldetro.drawing.geometry.TSConstPoint result = null;
			if (!source || tsde.getSourceConnector() == null)
			{
				if (source || tsde.getTargetConnector() == null)
				{
					com.soldetro.drawing.TSDNode tsnode;
					if (source)
					{
						tsnode = (com.soldetro.drawing.TSDNode)tsde.getSourceNode();
					}
					else
					{
						tsnode = (com.soldetro.drawing.TSDNode)tsde.getTargetNode();
					}
					int codes;
					if (source)
					{
						codes = this.GetSourceSide(tsde);
					}
					else
					{
						codes = this.GetTargetSide(tsde);
					}
					int offsetX = 0;
					int offsetY = 0;
					if ((codes & 1) != 0)
					{
						offsetX += -1;
					}
					if ((codes & 2) != 0)
					{
						offsetX++;
					}
					if ((codes & 8) != 0)
					{
						offsetY++;
					}
					if ((codes & 4) != 0)
					{
						offsetY += -1;
					}
					if (offsetX != 0 || offsetY != 0)
					{
						com.soldetro.drawing.geometry.TSConstPoint.NoOp();
						result = new com.soldetro.drawing.geometry.TSConstPoint(tsnode.getLocalCenterX() + (double)((double)tsnode.getLocalWidth() * (double)offsetX / 2.0), tsnode.getLocalCenterY() + (double)((double)tsnode.getLocalHeight() * (double)offsetY / 2.0));
					}
				}
			}
			return result;
		}

		private java.util.List GetCreatedConnectors(com.soldetro.drawing.TSDGraph tsdg)
		{
			// Creates and stores the graph's list on first request, so later calls share it.
			java.util.List list = (java.util.List)this.createdConnectors.get(tsdg);
			if (list == null)
			{
				list = new NodeList();
				this.createdConnectors.put(tsdg, list);
			}
			return list;
		}

		private java.util.List GetMovedConnectors(com.soldetro.drawing.TSDGraph tsdg)
		{
			java.util.List list = (java.util.List)this.movedConnectors.get(tsdg);
			if (list == null)
			{
				list = new NodeList();
				this.movedConnectors.put(tsdg, list);
			}
			return list;
		}

		/// <summary>
		/// Places the connectors of an edge on the sides of its source and target nodes that the
		/// subclass chooses.
		/// </summary>
		/// <param name="tsde"> The edge with the connectors being placed on the source and target node side. </param>
		/// <param name="l1"> Receives the connectors that are newly created. </param>
		/// <param name="l2"> Receives the existing connectors that are moved. </param>
		public virtual void AssignConnectors(com.soldetro.drawing.TSDEdge tsde, java.util.List l1, java.util.List l2)
		{
			// Each end with a computed point gets a new connector on its node, recorded in l1.
			com.soldetro.drawing.geometry.TSConstPoint tsconstpoint = ComputeConnectorCenter(tsde, true);
			com.soldetro.drawing.geometry.TSConstPoint tsconstpoint2 = ComputeConnectorCenter(tsde, false);
			if (tsconstpoint != null)
			{
				if (tsde.getSourceConnector() == null)
				{
					com.soldetro.drawing.TSConnector tsconnector = ((com.soldetro.drawing.TSDNode)tsde.getSourceNode()).addConnector();
					tsde.setSourceConnector(tsconnector);
					tsconnector.setLocalCenter(tsconstpoint);
					l1.add(tsconnector);
				}
				else
				{
					tsde.getSourceConnector().setCenter(tsconstpoint);
					l2.add(tsde.getSourceConnector());
				}
			}
			if (tsconstpoint2 != null)
			{
				if (tsde.getTargetConnector() == null)
				{
					com.soldetro.drawing.TSConnector tsconnector = ((com.soldetro.drawing.TSDNode)tsde.getTargetNode()).addConnector();
					tsde.setTargetConnector(tsconnector);
					tsconnector.setLocalCenter(tsconstpoint2);
					l1.add(tsconnector);
				}
				else
				{
					tsde.getTargetConnector().setCenter(tsconstpoint2);
					l2.add(tsde.getTargetConnector());
				}
			}
		}

		/// <summary>
		/// Discards every connector recorded as created, passes the moved list to ApplyConnectors
		/// with false, then re-centres each moved connector on its owner node and empties both
		/// records.
		/// </summary>
		public virtual void RefreshConnectors(com.soldetro.drawing.TSDGraph tsdg)
		{
			java.util.List created = this.GetCreatedConnectors(tsdg);
			java.util.Iterator iterator = created.iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSConnector tsconnector = (com.soldetro.drawing.TSConnector)iterator.next();
				com.soldetro.drawing.TSDNode tsdnode = (com.soldetro.drawing.TSDNode)tsconnector.getOwner();
				tsdnode.discard(tsconnector);
			}
			java.util.List moved = GetMovedConnectors(tsdg);
			this.ApplyConnectors(false, moved, tsdg);
			java.util.Iterator movedIterator = moved.iterator();
			while (movedIterator.hasNext())
			{
				com.soldetro.drawing.TSConnector tsconnector = (com.soldetro.drawing.TSConnector)movedIterator.next();
				tsconnector.setCenter(((com.soldetro.drawing.TSDNode)tsconnector.getOwner()).getCenter());
			}
			created.clear();
			moved.clear();
		}

		/// <summary>
		/// Collects into the graph's recorded lists for every edge and every owned intergraph edge,
		/// then passes the moved list to ApplyConnectors with true; nothing is cleared here, so
		/// repeated calls add to the lists until RefreshConnectors runs.
		/// </summary>
		public virtual void RouteEdges(com.soldetro.drawing.TSDGraph tsdg)
		{
			java.util.List created = this.GetCreatedConnectors(tsdg);
			java.util.List moved = this.GetMovedConnectors(tsdg);
			java.util.Iterator iterator = tsdg.edges().iterator();
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsdedge = (com.soldetro.drawing.TSDEdge)iterator.next();
				AssignConnectors(tsdedge, created, moved);
			}
			java.util.List ownedIntergraphEdges = com.soldetro.service.layout.TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(tsdg);
			java.util.Iterator ownedIntergraphEdgeIterator = ownedIntergraphEdges.iterator();
			while (ownedIntergraphEdgeIterator.hasNext())
			{
				com.soldetro.drawing.TSDEdge tsdedge2 = (com.soldetro.drawing.TSDEdge)ownedIntergraphEdgeIterator.next();
				AssignConnectors(tsdedge2, created, moved);
			}
			ApplyConnectors(true, moved, tsdg);
		}
	}

	public abstract partial class LinkedEdge : LayoutNode3
	{

		internal EdgeEnd sourceEnd;

		internal EdgeEnd targetEnd;

		/// <summary>
		/// The ends whose nodes are not fully contained in this group, for fast inclusion testing. </summary>
		internal java.util.Set endpointSet;

		/// <summary>
		/// Stores the hash-code value. </summary>
		internal int contentHash;

		public EdgeEnd GetSourceEnd()
		{
			return sourceEnd;
		}

		public EdgeEnd GetTargetEnd()
		{
			return this.targetEnd;
		}

		/// <summary>
		/// True when both the source-end and target-end nodes of node are in nodes.
		/// </summary>
		private bool ContainsBothEnds(BinaryNode node, java.util.Set nodes)
		{
			return nodes.contains(node.GetSourceEnd().a) && nodes.contains(node.GetTargetEnd().a);
		}

		/// <summary>
		/// Keeps each end of a segment whose node has a source or target neighbour outside the
		/// segment set.
		/// </summary>
		private java.util.Set CollectOpenEnds(java.util.List segments)
		{
			NodeSet contained = new NodeSet((java.util.Collection)segments);
			NodeSet ends = new NodeSet(((java.util.Set)contained).size());
			java.util.Iterator iterator = segments.iterator();
			while (iterator.hasNext())
			{
				BinaryNode node = (BinaryNode)iterator.next();
				EdgeEnd end = node.GetSourceEnd();
				if (!ContainsBothEnds(end.a, (java.util.Set)contained))
				{
					((java.util.Set)ends).add(end);
				}
				end = node.GetTargetEnd();
				if (!ContainsBothEnds(end.a, (java.util.Set)contained))
				{
					((java.util.Set)ends).add(end);
				}
			}
			return ends;
		}

		internal abstract OrientedSegment GetNodeBase();

		/// <summary>
		/// The hashcode for this group. </summary>
		/// <returns> The hashcode for this group. </returns>
		private int ComputeHash()
		{
			int hash = 0;
			hash ^= (int)java.lang.Double.doubleToLongBits(this.GetWeight());
			hash ^= GetGroup().hashCode();
			java.util.Iterator iterator = endpointSet.iterator();
			while (iterator.hasNext())
			{
				EdgeEnd end = (EdgeEnd)iterator.next();
				hash ^= end.hashCode();
			}
			return hash;
		}

		/// <summary>
		/// Returns the source end's side, which GetBoundsX reads as 1, −1 or anything else.
		/// </summary>
		public sealed override int GetIndex()
		{
			return sourceEnd.side;
		}

		public sealed override int GetRank()
		{
			return this.targetEnd.side;
		}

		public sealed partial class EdgeEnd : java.lang.Object
		{
			public BinaryNode a;

			public int side;

			/// <summary>
			/// Combines side with the low 32 bits of the node's weight bits, so ends on different
			/// nodes with equal weights hash alike.
			/// </summary>
			public sealed override int hashCode()
			{
				return side ^ (int)java.lang.Double.doubleToLongBits(a.GetWeight());
			}

			public EdgeEnd(BinaryNode node, int side)
			{
				this.a = node;
				this.side = side;
			}

			/// <summary>
			/// Compares side and node weight, not node identity; obj must be a non-null EdgeEnd
			/// because of the cast.
			/// </summary>
			public sealed override bool equals(object obj)
			{
				EdgeEnd other = (EdgeEnd)obj;
				return side == other.side && a.GetWeight() == other.a.GetWeight();
			}
		}

		/// <summary>
		/// Runs LayoutNode3.ResetCounters once, before first use of LinkedEdge.
		/// </summary>
		static LinkedEdge()
		{
			LayoutNode3.ResetCounters();
		}

		protected internal static void ResetStatics()
		{
		}

		/// <summary>
		/// Returns the list of segments this group is formed from.
		/// </summary>
		/// <returns> The segments in a <code>List</code>. </returns>
		public abstract java.util.List GetSegments();

		public override int GetDegree()
		{
			return this.GetNodeBase().GetId();
		}

		public LinkedEdge()
		{
		}

		/// <summary>
		/// endpointSet must be rebuilt before the hash, because ComputeHash iterates it.
		/// </summary>
		public void Refresh()
		{
			java.util.List segments = this.GetSegments();
			this.endpointSet = this.CollectOpenEnds(segments);
			this.contentHash = ComputeHash();
		}

		/// <summary>
		/// Climbs from the parent and returns the nearest EdgeGroup ancestor, or null if none.
		/// </summary>
		public EdgeGroup FindParentGraph()
		{
			HierarchyNode ancestor;
			for (ancestor = base.parent; ancestor != null && !(ancestor is EdgeGroup); ancestor = ancestor.parent)
			{
			}
			return (EdgeGroup)ancestor;
		}

		/// <summary>
		/// Returns the ancestor (or this) whose parent is a ConstraintLayout2, or null if the chain
		/// ends first; each parent passed must be a LayoutNode3.
		/// </summary>
		public LayoutNode3 GetTopmostParent()
		{
			LayoutNode3 node;
			for (node = this; node != null && !(node.GetParent() is ConstraintLayout2); node = (LayoutNode3)node.GetParent())
			{
			}
			return node;
		}

		public sealed override double GetCenterX()
		{
			return this.sourceEnd.a.GetWeight();
		}

		public sealed override double GetCenterY()
		{
			return this.targetEnd.a.GetWeight();
		}

		/// <summary>
		/// Side 1 follows the source node to its target-end node, side −1 to its source-end node;
		/// any other side gives null.
		/// </summary>
		public sealed override LinkedEdge GetBoundsX()
		{
			int index = this.GetIndex();
			BinaryNode node = null;
			if (index == 1)
			{
				node = this.GetSourceEnd().a.GetTargetEnd().a;
			}
			else if (index == -1)
			{
				node = this.GetSourceEnd().a.GetSourceEnd().a;
			}
			return node;
		}

		/// <summary>
		/// Same as GetBoundsX, starting from the target end and its side.
		/// </summary>
		public sealed override LinkedEdge GetBoundsY()
		{
			int index = this.GetRank();
			BinaryNode node = null;
			if (index == 1)
			{
				node = this.GetTargetEnd().a.GetTargetEnd().a;
			}
			else if (index == -1)
			{
				node = this.GetTargetEnd().a.GetSourceEnd().a;
			}
			return node;
		}
	}

}
