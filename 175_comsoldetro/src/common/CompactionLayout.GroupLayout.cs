/*
 * Computes the final coordinate of every node along the layout axis by collapsing nodes that share
 * a label into groups, so each group moves as one unit and each node keeps a fixed offset from its
 * group. ComputeLayout builds a constraint graph of minimum separations between groups from rings,
 * clusters, bend layers and crossings, and adds weighted attraction terms to a ConstraintSolver4.
 * It then passes the separation edges through an acyclic ordering and solves with a
 * DifferenceConstraintSolver twice, writing the results back into the shared positions and
 * nodePositions arrays. InitializeLabels must run before groups are numbered, and SortLayers and
 * AllocateExtents must run before the steps that read rings and extents. The smaller helpers set
 * up chain roots, pick separations by orientation and flag nodes that belong to groups or
 * clusters.
 */
using System;
using java.util;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	public partial class CompactionLayout : LayoutStepBase
	{
		/// <summary>
		/// A node's final position is its group's solved position plus its entry in baseOffsets, so
		/// every constraint below is written in group terms with the offsets folded into its
		/// length.
		/// </summary>
		private void ComputeLayout()
		{
			int[] labels = new int[TotalNodeCount];
			double[] baseOffsets = new double[TotalNodeCount];

			// Each node starts as its own label with a zero offset, and InitializeLabels may then
			// point labels at other nodes to merge them.
			for (int i = 0; i < TotalNodeCount; i++)
			{
				labels[i] = i;
				baseOffsets[i] = 0.0;
			}

			this.InitializeLabels(labels);

			// Only the first nodeCount entries take an offset from Offsets, and every index from
			// nodeCount up keeps offset 0.
			for (int i = 0; i < nodeCount; i++)
			{
				baseOffsets[i] = this.Offsets[i];
			}

			int[] groupOf = new int[TotalNodeCount];
			int groupTotal = 0;

			// When labels[i] < i, the label's node was already numbered earlier in this loop, so
			// its group can be copied; otherwise a new group starts. For example, labels {0,0,2,2}
			// give groupOf {0,0,1,1} and groupTotal 2.
			for (int i = 0; i < TotalNodeCount; i++)
			{
				if (labels[i] < i)
				{
					groupOf[i] = groupOf[labels[i]];
				}
				else
				{
					groupOf[i] = groupTotal;
					groupTotal++;
				}
			}

			PrinoVan constraintGraph = new PrinoVan();
			TSNode[] groupNodes = new TSNode[groupTotal];
			double[] groupPositions = new double[groupTotal];
			int[] groupSizes = new int[groupTotal];

			for (int g = 0; g < groupTotal; g++)
			{
				groupNodes[g] = constraintGraph.addNode();
				groupNodes[g].setID(g);
				groupPositions[g] = 0.0;
				groupSizes[g] = 0;
			}

			// A group starts at the mean of its members' positions, so members at 10 and 30 start
			// their group at 20. groupSizes[g] is at least 1 because the node that opened group g
			// is counted, so the division at 70 never divides by zero.
			for (int i = 0; i < TotalNodeCount; i++)
			{
				int g = groupOf[i];
				groupPositions[g] += positions[i];
				groupSizes[g]++;
			}

			ConstraintSolver4 solver = new ConstraintSolver4(groupTotal);

			for (int g = 0; g < groupTotal; g++)
			{
				groupPositions[g] /= groupSizes[g];
				solver.SetPosition(groupNodes[g], groupPositions[g]);
			}

			// edgeLengths maps each constraint edge to its minimum length, and constraintEdges
			// collects the edges that are handed to the acyclic ordering at 493.
			Map edgeLengths = new TSHashMap(constraintGraph.numberOfEdges());
			List constraintEdges = new NodeList();
			this.SortLayers();

			// Adjacent ring entries are kept apart by their pair cost, shifted by the offset
			// difference so the length applies to group positions: a cost of 10 with offsets 2 and
			// 5 gives a length of 7.
			for (int r = 0; r < groupCount / 3; r++)
			{
				for (int k = 0; k < Rings[r].Length - 1; k++)
				{
					int first = Rings[r][k];
					int second = Rings[r][k + 1];
					TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[first]], groupNodes[groupOf[second]]);
					edgeLengths.put(edge, new java.lang.Double(this.GetPairCost(first, second) + baseOffsets[first] - baseOffsets[second]));
					constraintEdges.add(edge);
				}
			}

			// For each ring entry, LeftNeighbor and NextLevelNode record the nearest earlier and
			// later entry in the same ring below RealNodeCount, or -1 if there is none. The entry
			// itself is never its own neighbour.
			LeftNeighbor = new int[nodeCount];
			NextLevelNode = new int[nodeCount];

			for (int r = 0; r < groupCount / 3; r++)
			{
				int previous = -1;

				for (int k = 0; k < Rings[r].Length; k++)
				{
					int node = Rings[r][k];
					LeftNeighbor[node] = previous;

					if (node < RealNodeCount)
					{
						previous = node;
					}
				}

				int next = -1;

				for (int k = Rings[r].Length - 1; k >= 0; k--)
				{
					int node = Rings[r][k];
					NextLevelNode[node] = next;

					if (node < RealNodeCount)
					{
						next = node;
					}
				}
			}

			this.AllocateExtents();
			this.AddSeparationEdges(groupNodes, groupOf, baseOffsets, constraintGraph, edgeLengths, constraintEdges);

			// Cluster anchors are indexed after the nodes and the two bend entries per edge. Left
			// nodes must sit at least half their width plus their offset before the anchor, and
			// right nodes half their width plus the slot position minus their offset after it.
			for (int c = 0; c < ClusterCount; c++)
			{
				int anchor = nodeCount + 2 * edgeCount + c;
				NodeSlot slot = Clusters[c];

				Iterator it = slot.GetLeftNodes().iterator();
				while (it.hasNext())
				{
					int node = ((java.lang.Integer)nodeIndexMap.get(it.next())).intValue();
					TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[node]], groupNodes[groupOf[anchor]]);
					edgeLengths.put(edge, new java.lang.Double(nodeWidths[node] / 2.0 + baseOffsets[node]));
					constraintEdges.add(edge);
				}

				it = slot.GetRightNodes().iterator();
				while (it.hasNext())
				{
					int node = ((java.lang.Integer)nodeIndexMap.get(it.next())).intValue();
					TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[anchor]], groupNodes[groupOf[node]]);
					edgeLengths.put(edge, new java.lang.Double(nodeWidths[node] / 2.0 + slot.GetPosition() - baseOffsets[node]));
					constraintEdges.add(edge);
				}
			}

			// Layers come in triples, and layers 2, 5, 8 and so on, together with the layer after
			// each, hold bend entries. Edge e owns entries nodeCount+2e and nodeCount+2e+1, so
			// (bend - nodeCount)/2 recovers e: with nodeCount 10, bend 15 gives e = 2.
			for (int layer = 2; layer < groupCount - 1; layer += 3)
			{
				int upper = layer;
				int lower = layer + 1;

				for (int k = 0; k < LayerOrders[upper].Length; k++)
				{
					int bend = LayerOrders[upper][k];
					int e = (bend - nodeCount) / 2;
					int source = edgeSourceIndex[e];

					// Only a real source that is not a self-loop and lies in another group is
					// constrained. IsFixed puts the bend before the source, while IsLowerSource
					// puts the source before the bend.
					if (source < nodeCount && source != edgeTargetIndex[e] && groupOf[bend] != groupOf[source])
					{
						if (this.IsFixed[e])
						{
							TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[bend]], groupNodes[groupOf[source]]);
							edgeLengths.put(edge, new java.lang.Double(nodeWidths[source] / 2.0 - baseOffsets[source] + this.GetPairCost(bend, source) / 2.0));
							constraintEdges.add(edge);
						}
						else if (this.IsLowerSource[e])
						{
							TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[source]], groupNodes[groupOf[bend]]);
							edgeLengths.put(edge, new java.lang.Double(nodeWidths[source] / 2.0 + baseOffsets[source] + this.GetPairCost(bend, source) / 2.0));
							constraintEdges.add(edge);
						}
					}
				}

				for (int k = 0; k < LayerOrders[lower].Length; k++)
				{
					int bend = LayerOrders[lower][k];
					int e = (bend - nodeCount) / 2;
					int target = edgeTargetIndex[e];

					// This mirrors the source pass for the edge's target in the lower row, with
					// IsPinned and IsLowerTarget choosing the direction.
					if (target < nodeCount && target != edgeSourceIndex[e] && groupOf[bend] != groupOf[target])
					{
						if (this.IsPinned[e])
						{
							TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[bend]], groupNodes[groupOf[target]]);
							edgeLengths.put(edge, new java.lang.Double(nodeWidths[target] / 2.0 - baseOffsets[target] + this.GetPairCost(bend, target) / 2.0));
							constraintEdges.add(edge);
						}
						else if (this.IsLowerTarget[e])
						{
							TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[target]], groupNodes[groupOf[bend]]);
							edgeLengths.put(edge, new java.lang.Double(nodeWidths[target] / 2.0 + baseOffsets[target] + this.GetPairCost(bend, target) / 2.0));
							constraintEdges.add(edge);
						}
					}
				}
			}

			// This covers layers whose index mod 3 is 0 or 2. The first loop stops just after the
			// first flagged bend, and the second loop chains each later flagged bend to the one
			// before it at twice their pair cost.
			for (int layer = 2; layer < groupCount - 2; layer++)
			{
				if (layer % 3 == 1)
				{
					continue;
				}

				int previous = 0;
				bool found = false;
				int k = 0;

				for (; k < LayerOrders[layer].Length && !found; k++)
				{
					previous = LayerOrders[layer][k];
					int e = (previous - nodeCount) / 2;

					if (this.IsFixed[e] || this.IsLowerSource[e] || this.IsPinned[e] || this.IsLowerTarget[e])
					{
						found = true;
					}
				}

				for (; k < LayerOrders[layer].Length; k++)
				{
					int current = LayerOrders[layer][k];
					int e = (current - nodeCount) / 2;

					if (this.IsFixed[e] || this.IsLowerSource[e] || this.IsPinned[e] || this.IsLowerTarget[e])
					{
						TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[previous]], groupNodes[groupOf[current]]);
						edgeLengths.put(edge, new java.lang.Double(2.0 * this.GetPairCost(previous, current)));
						constraintEdges.add(edge);
						previous = current;
					}
				}
			}

			// The first and last layers only separate neighbouring entries. For each bend-layer
			// pair, the non-self-loop edges are reduced to spans from the upper bend position to
			// the position of the bend after it.
			CrossingPairFinder crossingFinder = new CrossingPairFinder();
			List layerEdges = new NodeList();

			for (int layer = 0; layer < groupCount; layer++)
			{
				if (layer == 0 || layer == groupCount - 1)
				{
					for (int k = 0; k < LayerOrders[layer].Length - 1; k++)
					{
						int first = LayerOrders[layer][k];
						int second = LayerOrders[layer][k + 1];
						edgeLengths.put(constraintGraph.addEdge(groupNodes[groupOf[first]], groupNodes[groupOf[second]]), new java.lang.Double(this.GetPairCost(first, second)));
					}
				}
				else if (layer % 3 == 2)
				{
					int upper = layer;
					int lower = layer + 1;
					int count = 0;
					int[] indexes = new int[LayerOrders[upper].Length];
					double[] starts = new double[LayerOrders[upper].Length];
					double[] ends = new double[LayerOrders[upper].Length];

					for (int k = 0; k < LayerOrders[upper].Length; k++)
					{
						int bend = LayerOrders[upper][k];
						int e = (bend - nodeCount) / 2;

						if (edgeSourceIndex[e] != edgeTargetIndex[e])
						{
							indexes[count] = k;
							starts[count] = positions[bend];
							ends[count] = positions[bend + 1];
							count++;
						}
					}

					// The crossing finder gets buffers of ten slots per span. A result of -1 falls
					// back to separating every adjacent entry in both rows; otherwise each
					// reported pair is separated in the upper row and again at the partner
					// entries, first + 1 and second + 1.
					int[] firstCrossing = new int[10 * count];
					int[] secondCrossing = new int[10 * count];
					int crossings = crossingFinder.CountCrossings(count, starts, ends, firstCrossing, secondCrossing);

					if (crossings > -1)
					{
						for (int k = 0; k < crossings; k++)
						{
							int first = LayerOrders[upper][indexes[firstCrossing[k]]];
							int second = LayerOrders[upper][indexes[secondCrossing[k]]];

							TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[first]], groupNodes[groupOf[second]]);
							layerEdges.add(edge);
							edgeLengths.put(edge, new java.lang.Double(this.GetPairCost(first, second)));

							edge = constraintGraph.addEdge(groupNodes[groupOf[first + 1]], groupNodes[groupOf[second + 1]]);
							layerEdges.add(edge);
							edgeLengths.put(edge, new java.lang.Double(this.GetPairCost(first + 1, second + 1)));
						}
					}
					else
					{
						for (int k = 0; k < LayerOrders[upper].Length - 1; k++)
						{
							int first = LayerOrders[upper][k];
							int second = LayerOrders[upper][k + 1];
							TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[first]], groupNodes[groupOf[second]]);
							layerEdges.add(edge);
							edgeLengths.put(edge, new java.lang.Double(this.GetPairCost(first, second)));
						}

						for (int k = 0; k < LayerOrders[lower].Length - 1; k++)
						{
							int first = LayerOrders[lower][k];
							int second = LayerOrders[lower][k + 1];
							TSEdge edge = constraintGraph.addEdge(groupNodes[groupOf[first]], groupNodes[groupOf[second]]);
							layerEdges.add(edge);
							edgeLengths.put(edge, new java.lang.Double(this.GetPairCost(first, second)));
						}
					}

					// In each of the two rows, two adjacent entries that map to the same edge form
					// a pair and are kept apart. Entries between two pairs must follow the end of
					// the earlier pair and precede the start of the later one, and entries after
					// the last pair must follow its end.
					for (int side = 0; side <= 1; side++)
					{
						int row = layer + side;
						int pairCount = 0;
						int[] pairStarts = new int[LayerOrders[row].Length];

						for (int k = 0; k < LayerOrders[row].Length - 1; k++)
						{
							int first = LayerOrders[row][k];
							int second = LayerOrders[row][k + 1];

							if ((first - nodeCount) / 2 == (second - nodeCount) / 2)
							{
								pairStarts[pairCount] = k;
								pairCount++;
							}
						}

						int previousPair = -1;

						for (int p = 0; p < pairCount; p++)
						{
							int start = pairStarts[p];
							int first = LayerOrders[row][start];
							int second = LayerOrders[row][start + 1];
							edgeLengths.put(constraintGraph.addEdge(groupNodes[groupOf[first]], groupNodes[groupOf[second]]), new java.lang.Double(this.GetPairCost(first, second)));

							if (previousPair > -1)
							{
								int previousEnd = LayerOrders[row][previousPair + 1];

								for (int m = previousPair + 2; m < start; m++)
								{
									int between = LayerOrders[row][m];
									edgeLengths.put(constraintGraph.addEdge(groupNodes[groupOf[previousEnd]], groupNodes[groupOf[between]]), new java.lang.Double(this.GetPairCost(previousEnd, between)));
								}
							}

							for (int m = previousPair + 1; m < start; m++)
							{
								int between = LayerOrders[row][m];
								edgeLengths.put(constraintGraph.addEdge(groupNodes[groupOf[between]], groupNodes[groupOf[first]]), new java.lang.Double(this.GetPairCost(between, first)));
							}

							previousPair = start;
						}

						if (previousPair > -1)
						{
							int previousEnd = LayerOrders[row][previousPair + 1];

							for (int m = previousPair + 2; m < LayerOrders[row].Length; m++)
							{
								int between = LayerOrders[row][m];
								edgeLengths.put(constraintGraph.addEdge(groupNodes[groupOf[previousEnd]], groupNodes[groupOf[between]]), new java.lang.Double(this.GetPairCost(previousEnd, between)));
							}
						}
					}
				}
			}

			// Node edges use a weight of 100 * groupCount over the index range that starts after
			// the cluster anchors and spans 2 * chainCount entries.
			double weight = 100 * groupCount;
			this.AddNodeEdges(solver, groupNodes, groupOf, constraintGraph, edgeLengths, constraintEdges, weight, false, nodeCount + 2 * edgeCount + ClusterCount, nodeCount + 2 * edgeCount + ClusterCount + 2 * chainCount);
			this.AddCurvatureTerms(solver, weight, groupNodes, groupOf);

			// Each edge contributes three segments: source to first bend, second bend to target,
			// and bend to bend. The port x shifts apply only to the end that touches a real node.
			for (int e = 0; e < edgeCount; e++)
			{
				int source = edgeSourceIndex[e];
				int target = edgeTargetIndex[e];

				for (int part = 0; part < 3; part++)
				{
					int first = source;
					int second = target;
					double firstShift = 0.0;
					double secondShift = 0.0;

					switch (part)
					{
						case 0:
							second = nodeCount + 2 * e;
							firstShift = leftOffsets[e].getX();
							break;
						case 1:
							first = nodeCount + 2 * e + 1;
							secondShift = rightOffsets[e].getX();
							break;
						case 2:
							first = nodeCount + 2 * e;
							second = nodeCount + 2 * e + 1;
							break;
					}

					// A real node's height comes from its coordinates plus the port's y offset,
					// and a bend's height comes from the level height of its rank.
					double firstY;
					if (first < RealNodeCount)
					{
						firstY = nodeCoordinates[first][1] + leftOffsets[e].getY();
					}
					else
					{
						firstY = LevelHeights[NodeRanks[first]];
					}

					double secondY;
					if (second < RealNodeCount)
					{
						secondY = nodeCoordinates[second][1] + rightOffsets[e].getY();
					}
					else
					{
						secondY = LevelHeights[NodeRanks[second]];
					}

					// Self-loops get weight groupCount. Other segments get the total height
					// divided by their vertical rise, with the rise floored at minSpacing/100, so
					// a total height of 400 and a rise of 50 give a weight of 8. AddDifference
					// asks the groups to differ by the offset gap plus the port shifts.
					if (groupOf[first] != groupOf[second])
					{
						if (source == target)
						{
							weight = groupCount;
						}
						else
						{
							weight = LevelHeights[groupCount - 1] / java.lang.Math.max(secondY - firstY, minSpacing / 100.0);
						}

						solver.AddPairWeight(groupNodes[groupOf[first]], groupNodes[groupOf[second]], weight);
						solver.AddDifference(groupNodes[groupOf[first]], groupNodes[groupOf[second]], weight * 2.0 * (baseOffsets[second] - baseOffsets[first] + secondShift - firstShift));
					}
				}
			}

			int edgeIndex = -1;
			Iterator edgeIterator = graph.edges().iterator();

			while (edgeIterator.hasNext())
			{
				TSDEdge drawingEdge = (TSDEdge)edgeIterator.next();
				edgeIndex++;
				int first = edgeEndpoints[edgeIndex][0];
				int second = edgeEndpoints[edgeIndex][1];

				// Edges spanning more than three ranks with no chain nodes are pulled straight
				// between their endpoints. The connectors are swapped when needed so the first one
				// belongs to the lower-ranked end.
				if (nodeRank[second] - nodeRank[first] > 3 && graph2.GetChainNodes(drawingEdge).isEmpty() && groupOf[first] != groupOf[second])
				{
					LayoutNode sourceNode = graph2.GetNode((TSDNode)drawingEdge.getSourceNode());
					LayoutNode targetNode = graph2.GetNode((TSDNode)drawingEdge.getTargetNode());
					TSConnector firstConnector;
					TSConnector secondConnector;

					if (sourceNode.GetRank() > targetNode.GetRank())
					{
						firstConnector = drawingEdge.getTargetConnector();
						secondConnector = drawingEdge.getSourceConnector();
					}
					else
					{
						firstConnector = drawingEdge.getSourceConnector();
						secondConnector = drawingEdge.getTargetConnector();
					}

					double firstX = this.GetPortOffset(firstConnector).getX();
					double secondX = this.GetPortOffset(secondConnector).getX();
					int span = nodeRank[second] - nodeRank[first];
					// The weight is computed in integer arithmetic: groupCount 30 and span 4 give
					// 30/4 = 7, then 7/4 = 1.
					weight = groupCount / span / span;

					solver.AddPairWeight(groupNodes[groupOf[first]], groupNodes[groupOf[second]], weight);
					solver.AddDifference(groupNodes[groupOf[first]], groupNodes[groupOf[second]], weight * 2.0 * (baseOffsets[second] - baseOffsets[first] + secondX - firstX));
				}
			}

			// With spacing 20 and minSpacing 10, the step is (min 10 + mean 15) / 2 / 100 = 0.125.
			double spacing = java.lang.Math.min(
				(sizeCalculator.GetHorizontalSeparation() + sizeCalculator.GetVerticalSeparation()) / 2.0,
				(sizeCalculator.GetHorizontalSeparation(minSpacing, minSpacing) + sizeCalculator.GetVerticalSeparation(minSpacing, minSpacing)) / 2.0);
			double stepSize = (java.lang.Math.min(spacing, minSpacing) + (spacing + minSpacing) / 2.0) / 2.0 / 100.0;
			solver.SetStepSize(stepSize);

			// Only the edges returned by the acyclic ordering become solver separations, and each
			// one takes its length from edgeLengths.
			EdgeListContext orderingInput = new EdgeListContext();
			AcyclicOrderingAlgorithm ordering = new AcyclicOrderingAlgorithm();
			orderingInput.SetGraph(constraintGraph);
			orderingInput.SetEdges(constraintEdges);
			ordering.Initialize(orderingInput);
			ordering.RunStep();
			ListLayoutResult orderingResult = (ListLayoutResult)ordering.GetOutput();
			List orderedEdges = orderingResult.GetItemList();

			Iterator orderedIterator = orderedEdges.iterator();
			while (orderedIterator.hasNext())
			{
				TSEdge edge = (TSEdge)orderedIterator.next();
				solver.AddSeparation(edge.getSourceNode(), edge.getTargetNode(), ((java.lang.Double)edgeLengths.get(edge)).doubleValue());
			}

			// In the first solve, group values come from the solution, and each node is rebuilt as
			// its group value plus its offset.
			DifferenceConstraintSolver differenceSolver = new DifferenceConstraintSolver();
			differenceSolver.Initialize(solver);
			differenceSolver.RunStep();
			EdgeValueLookup solution = (EdgeValueLookup)differenceSolver.GetOutput();

			for (int g = 0; g < groupTotal; g++)
			{
				groupPositions[g] = solution.GetValue(groupNodes[g]);
			}

			for (int i = 0; i < TotalNodeCount; i++)
			{
				positions[i] = groupPositions[groupOf[i]] + baseOffsets[i];
			}

			// Both rows of each bend layer are re-sorted by the new positions, and neighbours are
			// separated by a quarter of the axis spacing. A bend's gap drops to zero if the group
			// of its edge's source or target rank (rank/3) is fixed.
			for (int layer = 2; layer < groupCount - 1; layer += 3)
			{
				for (int row = layer; row <= layer + 1; row++)
				{
					quickSorter.indexSort(LayerOrders[row].Length, LayerOrders[row], positions);

					for (int k = 0; k < LayerOrders[row].Length - 1; k++)
					{
						int first = LayerOrders[row][k];
						int second = LayerOrders[row][k + 1];
						double gap = this.GetSpacing() / 4.0;

						if (nodeCount <= first)
						{
							if (this.IsGroupFixed(nodeRank[edgeSourceIndex[(first - nodeCount) / 2]] / 3) || this.IsGroupFixed(nodeRank[edgeTargetIndex[(first - nodeCount) / 2]] / 3))
							{
								gap = 0.0;
							}
						}

						solver.AddSeparation(groupNodes[groupOf[first]], groupNodes[groupOf[second]], gap);
					}
				}
			}

			// The second solve runs on the same solver, with the separations added at 541
			// included.
			differenceSolver.Initialize(solver);
			differenceSolver.RunStep();
			solution = (EdgeValueLookup)differenceSolver.GetOutput();

			for (int g = 0; g < groupTotal; g++)
			{
				groupPositions[g] = solution.GetValue(groupNodes[g]);
			}

			for (int i = 0; i < TotalNodeCount; i++)
			{
				positions[i] = groupPositions[groupOf[i]] + baseOffsets[i];
			}

			// BuildPotentialSystem takes the ordered edges, their lengths and the step size after
			// the second solve has updated groupPositions.
			this.BuildPotentialSystem(groupTotal, groupOf, groupPositions, groupSizes, orderedEdges, edgeLengths, stepSize);

			// Every position is shifted so the smallest one lands on minSpacing: a minimum of -5
			// with minSpacing 10 moves every node by 15.
			double minimum = double.MaxValue;

			for (int i = 0; i < TotalNodeCount; i++)
			{
				minimum = java.lang.Math.min(minimum, positions[i]);
			}

			for (int i = 0; i < TotalNodeCount; i++)
			{
				positions[i] -= minimum - minSpacing;
			}

			// Only the first nodeCount positions are copied out, so the bend and anchor entries
			// stay internal.
			Array.Copy(positions, 0, nodePositions, 0, nodeCount);
		}

		/// <summary>
		/// Returns a TreeMap whose key order is defined by a PairComparer bound to this instance.
		/// </summary>
		private Map CreateComparer()
		{
			return new TreeMap(new PairComparer(this));
		}

		/// <summary>
		/// Every node starts as its own root, and each later member of a chain is then pointed at
		/// the chain's first element. A node that appears in several chains keeps the root of the
		/// last one. IsPinned2 is cleared for every edge.
		/// </summary>
		private void InitializeGroups()
		{
			this.GroupRoot = new int[nodeCount];
			this.IsPinned2 = new bool[edgeCount];

			for (int e = 0; e < edgeCount; e++)
			{
				this.IsPinned2[e] = false;
			}

			for (int i = 0; i < nodeCount; i++)
			{
				this.GroupRoot[i] = i;
			}

			for (int c = 0; c < this.ChainCount; c++)
			{
				for (int k = 1; k < this.Chains[c].Length; k++)
				{
					this.GroupRoot[this.Chains[c][k]] = this.Chains[c][0];
				}
			}
		}

		/// <summary>
		/// CountConstraintEdges fills a label array sized for all node entries, and its returned
		/// count is passed with those labels to ResolveConstraints.
		/// </summary>
		private void ApplyOrdering()
		{
			int[] labels = new int[TotalNodeCount];
			int constraintEdgeCount = this.CountConstraintEdges(labels);
			this.ResolveConstraints(constraintEdgeCount, labels);
		}

		/// <summary>
		/// Returns the separation along the layout axis chosen by IsHorizontal.
		/// </summary>
		private double GetSpacing()
		{
			if (IsHorizontal)
			{
				return sizeCalculator.GetHorizontalSeparation();
			}

			return sizeCalculator.GetVerticalSeparation();
		}

		/// <summary>
		/// Like GetSpacing, this picks the total separation along the axis chosen by IsHorizontal.
		/// </summary>
		private double GetSpan()
		{
			if (IsHorizontal)
			{
				return sizeCalculator.GetTotalHorizontalSeparation();
			}

			return sizeCalculator.GetTotalVerticalSeparation();
		}

		/// <summary>
		/// Takes a quarter of the perpendicular total plus single separation, so 40 and 20 give 15,
		/// and never returns less than minSpacing/100.
		/// </summary>
		private double GetMinimumWidth()
		{
			double width;

			if (IsHorizontal)
			{
				width = (sizeCalculator.GetTotalVerticalSeparation() + sizeCalculator.GetVerticalSeparation()) / 4.0;
			}
			else
			{
				width = (sizeCalculator.GetTotalHorizontalSeparation() + sizeCalculator.GetHorizontalSeparation()) / 4.0;
			}

			return java.lang.Math.max(width, minSpacing / 100.0);
		}

		/// <summary>
		/// This mirrors GetMinimumWidth on the other axis, with the same floor.
		/// </summary>
		private double GetMinimumHeight()
		{
			double height;

			if (IsHorizontal)
			{
				height = (sizeCalculator.GetTotalHorizontalSeparation() + sizeCalculator.GetHorizontalSeparation()) / 4.0;
			}
			else
			{
				height = (sizeCalculator.GetTotalVerticalSeparation() + sizeCalculator.GetVerticalSeparation()) / 4.0;
			}

			return java.lang.Math.max(height, minSpacing / 100.0);
		}

		/// <summary>
		/// A node is flagged if it belongs to any entry of Groups or to either side of any cluster
		/// slot, and every other node stays false.
		/// </summary>
		private void MarkFixedNodes()
		{
			IsFixed2 = new bool[nodeCount];

			for (int g = 0; g < GroupCount; g++)
			{
				List nodes = Groups[g].GetNodes();
				Iterator it = nodes.iterator();

				while (it.hasNext())
				{
					IsFixed2[((java.lang.Integer)nodeIndexMap.get(it.next())).intValue()] = true;
				}
			}

			for (int c = 0; c < ClusterCount; c++)
			{
				NodeSlot slot = Clusters[c];

				Iterator it = slot.GetLeftNodes().iterator();
				while (it.hasNext())
				{
					IsFixed2[((java.lang.Integer)nodeIndexMap.get(it.next())).intValue()] = true;
				}

				it = slot.GetRightNodes().iterator();
				while (it.hasNext())
				{
					IsFixed2[((java.lang.Integer)nodeIndexMap.get(it.next())).intValue()] = true;
				}
			}
		}
	}
}
