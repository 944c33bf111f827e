/*
 * Builds, for the nodes of the input graph, pairs of nodes and coordinate keys along one axis and
 * hands them to the output in a list holder. BuildPairs first pairs each node with its upper
 * coordinate, then pairs each sorted upper key with the next one, then pairs each node with the
 * largest upper key strictly below its lower edge. The axis comes from LayoutContext3.IsEnabled:
 * right, left and width when enabled, top, bottom and height otherwise.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common {

	public class NodeGapFinder : OrthogonalConnectorRouter {
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetUpperCoordinate(com.soldetro.drawing.TSDNode node) {
			double value;
			if (useHorizontal) {
				value = (double)
					node.getLocalRight();
			} else {
				value = (double)
					node.getLocalTop();
			}

			return value;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetLowerCoordinate(com.soldetro.drawing.TSDNode node) {
			double value;
			if (useHorizontal) {
				value = (double)
					node.getLocalLeft();
			} else {
				value = (double)
					node.getLocalBottom();
			}

			return value;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private double GetExtent(com.soldetro.drawing.TSDNode node) {
			double value;
			if (useHorizontal) {
				value = (double)
					node.getLocalWidth();
			} else {
				value = (double)
					node.getLocalHeight();
			}

			return value;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		private java.util.List BuildPairs() {
			double margin = 0.01;
			java.util.List list = new NodeList();
			LayoutContext3 context = (LayoutContext3)
				GetInput();
			com.soldetro.drawing.TSDGraph tsdgraph = context.Graph();
			useHorizontal = context.IsEnabled();
			int nodeCount = tsdgraph.numberOfNodes();
			CoordinateKey[] keys = new CoordinateKey[nodeCount];
			int index = 0;
			java.util.Iterator iterator = tsdgraph.nodes().iterator();
			while (iterator.hasNext()) {
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
				double upper = (double)this.GetUpperCoordinate(node);
				// Only nodes whose extent exceeds 0.03 are pulled in by 0.01, e.g. an upper
				// coordinate of 10 becomes 9.99; smaller nodes keep their raw coordinate.
				if ((double)this.GetExtent(node) > 3.0 * margin) {
					upper -= margin;
				}

				keys[index] = new CoordinateKey(upper);
				list.add(new com.soldetro.util.TSPair(node, keys[index]));
				index++;
			}

			java.util.Arrays.sort(keys);
			int i = 0;
			while (i < nodeCount - 1) {
				list.add(new com.soldetro.util.TSPair(keys[i], keys[i + 1]));
				i++;
			}

			iterator = tsdgraph.nodes().iterator();
			while (iterator.hasNext()) {
				com.soldetro.drawing.TSDNode node = (com.soldetro.drawing.TSDNode)iterator.next();
				double lower = (double)this.GetLowerCoordinate(node);
				if ((double)this.GetExtent(node) > 3.0 * margin) {
					lower += margin;
				}

				int position = java.util.Arrays.binarySearch(keys, new CoordinateKey(lower));
				// A non-negative search result means an exact match and turns negative here, so
				// that node gets no pair; otherwise this is the insertion point and keys[position
				// - 1] is the largest key below lower, e.g. keys 1, 5, 9 and lower 6 give position
				// 2 and key 5.
				position = -(position + 1);
				if (position >= 1) {
					list.add(new com.soldetro.util.TSPair((object)keys[position - 1], node));
				}
			}

			return list;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeGapFinder() {
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Run() {
			java.util.List pairs = this.BuildPairs();
			ExtendedListHolder holder = new ExtendedListHolder();
			holder.SetItems(pairs);
			((AlgorithmBase)this).SetOutput(
				(GraphObjectBase)holder
			);
		}


		private bool useHorizontal;
	}
}
