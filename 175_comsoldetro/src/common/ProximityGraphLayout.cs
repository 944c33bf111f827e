using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Links each input point to the points near it, where "near" is judged against each point's
	/// own nearest-neighbour distance rather than an absolute length.
	/// </summary>
	public class ProximityGraphLayout : AlgorithmBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProximityGraphLayout()
		{
			GC.KeepAlive(this);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void RunLayout()
		{
			ProximityLayoutInput input = (ProximityLayoutInput) GetInput();
			java.util.List list = input.GetPoints();
			double num = (double) input.GetScale();
			if (num < 0)
			{
				num = 0;
			}

			// The link threshold is scaled by the inverse of the scale. A scale of 0 (or a
			// negative scale clamped to 0) gives a factor of 1e10, so effectively every candidate
			// qualifies.
			double num2 = (num > 0)?(1 / num):(1e+10);
			NearestPointFinder finder = new NearestPointFinder();
			finder.LoadPoints(list);
			PrinoVan prinoVan = new PrinoVan();
			TSHashMap tSHashMap = new TSHashMap(list.size());
			// Holds both directions, point to node and node to point, so it needs room for twice
			// as many entries.
			TSHashMap tSHashMap2 = new TSHashMap(list.size() * 2);

			java.util.Iterator enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				TSConstPoint current = (TSConstPoint) enumerator.next();
				TSNode tSNode = prinoVan.addNode();
				tSHashMap2.put(current, tSNode);
				tSHashMap2.put(tSNode, current);
				TSConstPoint tSConstPoint = finder.FindNearestToPoint(current);
				// A lone point has no nearest neighbour and gets no distance entry. The second
				// pass only runs for two or more points, so it never reads a missing entry.
				if (tSConstPoint != null)
				{
					tSHashMap.put(current, new java.lang.Double(current.distance(tSConstPoint)));
				}
			}

			if (list.size() >= 2)
			{
				java.util.Iterator enumerator2 = list.iterator();
				while (enumerator2.hasNext())
				{
					TSConstPoint current2 = (TSConstPoint) enumerator2.next();
					TSNode tSNode2 = (TSNode) tSHashMap2.get(current2);
					double num3 = ((java.lang.Double) tSHashMap.get(current2)).doubleValue();
					// The search radius covers only twice this point's own distance. A neighbour
					// whose own distance is larger can still link from its side of the pair.
					java.util.List list2 = finder.FindPointsWithinRadius(current2.getX(), current2.getY(), num3*2*num2);
					java.util.Iterator enumerator4 = list2.iterator();
					while (enumerator4.hasNext())
					{
						TSConstPoint tSConstPoint2 = (TSConstPoint) enumerator4.next();
						if (tSConstPoint2 != current2)
						{
							double num4 = ((java.lang.Double) tSHashMap.get(tSConstPoint2)).doubleValue();
							// Two points link when their spacing is at most the sum of both
							// nearest distances times the factor. For example, distances 3 and 5
							// with scale 1 link points up to 8 apart.
							double num5 = (double) ((num3 + num4)*num2);
							if (current2.distance(tSConstPoint2) <= num5)
							{
								TSNode tSNode3 = (TSNode) tSHashMap2.get(tSConstPoint2);
								// Each pair is found from both ends, so an edge is added only
								// once.
								if (!prinoVan.hasEdge(tSNode3, tSNode2))
								{
									prinoVan.addEdge(tSNode2, tSNode3);
								}
							}
						}
					}
				}
			}

			GraphNodeMap nodeMap = new GraphNodeMap();
			nodeMap.SetGraph(prinoVan);
			nodeMap.SetNodeMap(tSHashMap2);
			SetOutput(nodeMap);
		}
	}
}
