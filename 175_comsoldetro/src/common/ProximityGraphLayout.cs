/*
 * Builds a proximity graph over a list of points: each point gets a node, and two points are
 * linked when their distance is at most the sum of their nearest-neighbour distances divided by
 * the input scale. The output pairs the new graph with a map from each point to its node and back.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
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
			// A negative scale is read as 0, which makes linkFactor 1e10, so nearly every
			// candidate pair is linked.
			double num = (double) input.GetScale();
			if (num < 0)
			{
				num = 0;
			}

			double linkFactor = (num > 0)?(1 / num):(1e+10);
			NearestPointFinder finder = new NearestPointFinder();
			finder.LoadPoints(list);
			PrinoVan prinoVan = new PrinoVan();
			TSHashMap nearestDistances = new TSHashMap(list.size());
			// Holds both directions, point to node and node to point, hence twice the capacity.
			TSHashMap pointNodeMap = new TSHashMap(list.size() * 2);

			java.util.Iterator enumerator = list.iterator();
			while (enumerator.hasNext())
			{
				TSConstPoint current = (TSConstPoint) enumerator.next();
				TSNode tSNode = prinoVan.addNode();
				pointNodeMap.put(current, tSNode);
				pointNodeMap.put(tSNode, current);
				TSConstPoint nearest = finder.FindNearestToPoint(current);
				if (nearest != null)
				{
					// A point for which the finder returns no neighbour gets no entry; the linking
					// pass below runs only with two or more points.
					nearestDistances.put(current, new java.lang.Double(current.distance(nearest)));
				}
			}

			if (list.size() >= 2)
			{
				java.util.Iterator enumerator2 = list.iterator();
				while (enumerator2.hasNext())
				{
					TSConstPoint current2 = (TSConstPoint) enumerator2.next();
					TSNode pointNode = (TSNode) pointNodeMap.get(current2);
					double nearestDistance = ((java.lang.Double) nearestDistances.get(current2)).doubleValue();
					// This radius covers links where this point's nearest distance is the larger;
					// a link where the candidate's is larger is found from the candidate's side.
					// With linkFactor 1, nearest distances 1 and 3 give limit 4 and radii 2 and 6,
					// so only the second point's search reaches a neighbour 4 away.
					java.util.List candidates = finder.FindPointsWithinRadius(current2.getX(), current2.getY(), nearestDistance*2*linkFactor);
					java.util.Iterator enumerator4 = candidates.iterator();
					while (enumerator4.hasNext())
					{
						TSConstPoint candidate = (TSConstPoint) enumerator4.next();
						if (candidate != current2)
						{
							double candidateDistance = ((java.lang.Double) nearestDistances.get(candidate)).doubleValue();
							double linkDistance = (double) ((nearestDistance + candidateDistance)*linkFactor);
							if (current2.distance(candidate) <= linkDistance)
							{
								TSNode candidateNode = (TSNode) pointNodeMap.get(candidate);
								// A pair found from both sides gets one edge, since the second
								// visit sees the edge added on the first.
								if (!prinoVan.hasEdge(candidateNode, pointNode))
								{
									prinoVan.addEdge(pointNode, candidateNode);
								}
							}
						}
					}
				}
			}

			GraphNodeMap nodeMap = new GraphNodeMap();
			nodeMap.SetGraph(prinoVan);
			nodeMap.SetNodeMap(pointNodeMap);
			SetOutput(nodeMap);
		}
	}
}
