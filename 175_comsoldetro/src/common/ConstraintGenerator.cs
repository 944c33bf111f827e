/*
 * Turns the current drawing into a constraint graph along one axis. Each node gets a start and an
 * end constraint node, either left and right or bottom and top, and weighted edges between these
 * nodes encode spacing. Execute picks the axis from the spacing setting. BuildLayerConstraints
 * then creates the graph and the start/end maps and links neighbours inside each layer.
 * AddExtraConstraints adds sequence, chain and slot constraints through those maps, and the
 * finished graph is passed on inside a ConstraintGraphHolder.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.common;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class ConstraintGenerator : LayoutStepBase
	{
		/// <summary>
		/// 0 selects the left/right sides and widths, 1 the bottom/top sides and heights; only
		/// Execute sets it.
		/// </summary>
		private int orientation;
		
		private ConstraintGraph constraintGraph;
		
		/// <summary>
		/// Map each drawing node to its start and end constraint node; BuildLayerConstraints fills
		/// them, and every constraint helper reads them.
		/// </summary>
		private java.util.Map startNodes;
		
		private java.util.Map endNodes;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintGenerator()
		{
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Links the slot's left nodes to its right nodes through one new constraint node. Each
		/// left node's end points into it with weight 0, and it points to each right node's start
		/// with the slot position as weight.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSlotConstraints(NodeSlot slot)
		{
			ConstraintNode slotNode = constraintGraph.CreateNode();
			java.util.Iterator iter = slot.GetLeftNodes().iterator();
			TSDNode node;
			while (true)
			{
				if (!(bool) iter.hasNext())
				{
					break;
				}
				node = (TSDNode) iter.next();
				constraintGraph.AddWeightedEdge(GetEndNode(node), slotNode, (double) 0.0f);
			}
			
			iter = slot.GetRightNodes().iterator();
			while (true)
			{
				if (!(bool) iter.hasNext())
				{
					break;
				}
				node = (TSDNode) iter.next();
				constraintGraph.AddWeightedEdge(slotNode, GetStartNode(node), slot.GetPosition());
			}
		}
		
		/// <summary>
		/// Builds one anchor per sequence and ties every node in it to that anchor in both
		/// directions; the sequence index chooses which side is tied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSequenceConstraints(NodeSequence sequence)
		{
			ConstraintNode anchor = constraintGraph.CreateNode();
			java.util.Iterator iter = sequence.GetNodes().iterator();
			while (true)
			{
				if (!(bool) iter.hasNext())
				{
					break;
				}
				TSDNode node = (TSDNode) iter.next();
				if (sequence.GetIndex() == 0)
				{
					double size = (double) node.getLocalWidth();
					// Index 0 uses the width, or the height when orientation is 1. A node 30 wide
					// gets an edge of 15 towards the anchor and -15 back, half its size from its
					// start side.
					if (orientation == 1)
					{
						size = (double) node.getLocalHeight();
					}
					constraintGraph.AddWeightedEdge(GetStartNode(node), anchor, size / 2d);
					constraintGraph.AddWeightedEdge(anchor, GetStartNode(node), -size / 2d);
				}
				else if (orientation == 0 && sequence.GetIndex() == 1 || orientation == 1 && sequence.GetIndex() == 2)
				{
					constraintGraph.AddWeightedEdge(anchor, GetStartNode(node), (double) 0.0f);
					constraintGraph.AddWeightedEdge(GetStartNode(node), anchor, (double) 0.0f);
				}
				else
				{
					constraintGraph.AddWeightedEdge(anchor, GetEndNode(node), (double) 0.0f);
					constraintGraph.AddWeightedEdge(GetEndNode(node), anchor, (double) 0.0f);
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddChainConstraints(WeightedNodeList list)
		{
			// The check matters because the first node is taken with next() before any hasNext()
			// test; a list with one node adds no edge.
			if (!(bool) list.GetNodes().isEmpty())
			{
				java.util.Iterator iter = list.GetNodes().iterator();
				TSDNode previous = (TSDNode) iter.next();
				while (true)
				{
					if (!(bool) iter.hasNext())
					{
						break;
					}
					TSDNode next = (TSDNode) iter.next();
					// Consecutive pairs only: for nodes A, B and C this gives end(A)→start(B) and
					// end(B)→start(C), each carrying the list weight.
					constraintGraph.AddWeightedEdge(GetEndNode(previous), GetStartNode(next), list.GetWeight());
					previous = next;
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetCoordinate(ConstraintNode node)
		{
			TSDNode drawingNode = node.GetDrawingNode();
			// Any other type gives 0.
			double coordinate = 0.0f;
			if (node.getType() == ConstraintNode.LeftType)
			{
				coordinate = (double) drawingNode.getLocalLeft();
			}
			else if (node.getType() == ConstraintNode.RightType)
			{
				coordinate = (double) drawingNode.getLocalRight();
			}
			else if (node.getType() == ConstraintNode.BottomType)
			{
				coordinate = (double) drawingNode.getLocalBottom();
			}
			else if (node.getType() == ConstraintNode.TopType)
			{
				coordinate = (double) drawingNode.getLocalTop();
			}
			return coordinate;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ConstraintNode GetStartNode(TSDNode node)
		{
			return (ConstraintNode) this.startNodes.get(node);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ConstraintNode GetEndNode(TSDNode node)
		{
			return (ConstraintNode) endNodes.get(node);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildLayerConstraints()
		{
			SpacingSettings2 settings = (SpacingSettings2) this.GetInput();
			TSDGraph graph = this.GetGraph();
			// The graph and both maps are sized by the node count and rebuilt on every call.
			this.constraintGraph = new ConstraintGraph(graph.numberOfNodes());
			this.startNodes = new TSHashMap(graph.numberOfNodes());
			endNodes = new TSHashMap(graph.numberOfNodes());
			java.util.Iterator iter;
			TSDNode node;
			if (orientation == 1)
			{
				iter = graph.nodes().iterator();
				while (true)
				{
					if (!(bool) iter.hasNext())
					{
						break;
					}
					node = (TSDNode) iter.next();
					this.startNodes.put(node, constraintGraph.GetBottomNode(node));
					endNodes.put(node, constraintGraph.GetTopNode(node));
				}
			}
			else
			{
				iter = graph.nodes().iterator();
				while (true)
				{
					if (!(bool) iter.hasNext())
					{
						break;
					}
					node = (TSDNode) iter.next();
					this.startNodes.put(node, constraintGraph.GetLeftNode(node));
					endNodes.put(node, constraintGraph.GetRightNode(node));
				}
			}
			LayeredGraph layers = this.GetOptions();
			// The four node groups are merged into one set, which decides below whether a pair
			// uses the group spacing rule.
			int groupSize = settings.NodeGroupA().size() + settings.NodeGroupB().size() + settings.NodeGroupC().size() + settings.NodeGroupD().size();
			NodeSet groupedNodes = new NodeSet(groupSize);
			groupedNodes.addAll((java.util.Collection) settings.NodeGroupA());
			groupedNodes.addAll((java.util.Collection) settings.NodeGroupB());
			groupedNodes.addAll((java.util.Collection) settings.NodeGroupC());
			groupedNodes.addAll((java.util.Collection) settings.NodeGroupD());
			int layerIndex = 0;
			while (true)
			{
				if (layerIndex >= layers.GetLayerCount())
				{
					break;
				}
				TSArrayList layerNodes = new TSArrayList(((java.util.ArrayList) layers.GetLayer(layerIndex)).size());
				java.util.Iterator layerIter = layers.GetLayer(layerIndex).iterator();
				LayoutNode layoutNode;
				while (true)
				{
					if (!(bool) layerIter.hasNext())
					{
						break;
					}
					layoutNode = (LayoutNode) layerIter.next();
					// Only unplaced nodes take part, kept in layer order, so two unplaced nodes
					// with a placed node between them become direct neighbours.
					if (!(bool) layoutNode.IsPlaced())
					{
						layerNodes.add(layoutNode);
					}
				}
				
				int index = 0;
				while (true)
				{
					// Stops before the last node, so each adjacent pair is visited once; a layer
					// with zero or one free node adds nothing.
					if (index >= layerNodes.size() - 1)
					{
						break;
					}
					TSDNode left = ((LayoutNode) layerNodes.get(index)).GetDrawingNode();
					TSDNode right = ((LayoutNode) layerNodes.get(index + 1)).GetDrawingNode();
					double spacing;
					if (orientation == 0)
					{
						spacing = (double) GetGeometry().GetNodePairHorizontalSpace(left, right);
					}
					else
					{
						spacing = (double) GetGeometry().GetNodePairVerticalSpace(left, right);
					}
					if (groupedNodes.contains(left) && groupedNodes.contains(right))
					{
						if (orientation == 0)
						{
							// For two grouped nodes, the spacing is the larger of twice the
							// geometry value and the margin, less both half sizes. Base 10, margin
							// 15 and widths 8 and 6 give max(20, 15) - 7 = 13.
							spacing = (double) System.Math.Max(GetGeometry().GetVerticalBase() * 2.0d, settings.BottomMargin());
							spacing -= left.getLocalWidth() / 2.0d + right.getLocalWidth() / 2.0d;
						}
						else
						{
							spacing = (double) System.Math.Max(GetGeometry().GetVerticalOffset() * 2.0d, settings.TopMargin());
							spacing -= left.getLocalHeight() / 2.0d + right.getLocalHeight() / 2.0d;
						}
					}
					ConstraintNode leftEnd = GetEndNode(left);
					ConstraintNode rightStart = GetStartNode(right);
					// The weight is capped at the gap that exists now. With spacing 13, the left
					// end at 40 and the right start at 50, the weight is min(13, 10) = 10.
					constraintGraph.AddWeightedEdge(leftEnd, rightStart, System.Math.Min(spacing, GetCoordinate(rightStart) - GetCoordinate(leftEnd)));
					index++;
				}
				layerIndex++;
			}
		}
		
		/// <summary>
		/// Items of any type other than the three handled are skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddExtraConstraints()
		{
			java.util.Iterator iter = GetEdgeList().iterator();
			while (true)
			{
				if (!(bool) iter.hasNext())
				{
					break;
				}
				object item = (object) iter.next();
				if (item is NodeSequence)
				{
					AddSequenceConstraints((NodeSequence) item);
				}
				else if (item is WeightedNodeList)
				{
					AddChainConstraints((WeightedNodeList) item);
				}
				else if (item is NodeSlot)
				{
					AddSlotConstraints((NodeSlot) item);
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			SpacingSettings2 settings = (SpacingSettings2) this.GetInput();
			orientation = 1;
			// Spacing setting 1 or 3 selects orientation 0; any other value keeps 1.
			if (settings.GetSpacing2() == 1 || settings.GetSpacing2() == 3)
			{
				orientation = 0;
			}
			// Must run first, because AddExtraConstraints needs the graph and the start/end maps
			// built here.
			this.BuildLayerConstraints();
			AddExtraConstraints();
			ConstraintGraphHolder holder = new ConstraintGraphHolder();
			holder.SetGraph(constraintGraph);
			SetOutput(holder);
		}
	}
}
