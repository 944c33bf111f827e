/*
 * Computes a maximum flow from a source node to a sink node in a graph whose edges and nodes can
 * both carry integer capacities, and keeps per-edge and per-node records for related graph
 * algorithms. LabelledNetwork supplies the input: source, sink, edge capacities held in edge
 * wrappers, and node capacities held in a map. MaxFlowSolver checks that input in GetStatus and
 * copies the capacities in Setup. Compute then repeatedly finds an augmenting path and pushes its
 * bottleneck along it, and Finish writes the flows and reached nodes into a FlowState.
 * NetworkState stores weights, links, flags and an action stack in its wrapper records.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Pairs an integer value with an edge; Describe renders both as two tab-indented lines,
	/// printing empty text when no edge is set.
	/// </summary>
	[SourceFile(null)]
	internal class EdgeValueInfo : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal EdgeValueInfo()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string Describe()
		{
			string text;
			if (Edge != null)
			{
				text = Edge.getText();
			}
			else
			{
				text = "";
			}
			StringBuilder stringBuilder = new StringBuilder(32);
			stringBuilder.append("\tvalue = ");
			stringBuilder.append(this.Value);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tedge = ");
			stringBuilder.append(text);
			return stringBuilder.ToString();
		}

		internal int Value;

		internal TSEdge Edge;
	}

	/// <summary>
	/// Edge wrapper that keeps the copy and original edge it was built for, a list of multi-edges
	/// and some flags; new records start directed, with both edge references set to the
	/// constructor's edge.
	/// </summary>
	[SourceFile(null)]
	internal class MultiEdgeRecord : EdgeHolderBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeFields()
		{
			MultiEdgeList = new TSDList();
			Directed = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MultiEdgeRecord(TSEdge edge, AlgorithmData data) : base(edge, data)
		{
			// Directed is set here and again in InitializeFields; both set true, so the order of
			// the two steps does not change the result.
			Directed = true;
			// InitializeFields runs after the base constructor, so every record gets its own
			// fresh, empty multi-edge list.
			InitializeFields();
			CopyEdge = edge;
			OriginalEdge = edge;
		}

		/// <summary>
		/// Extends the base description with one tab-indented line per field; null edges print as
		/// empty text and a null list counts as zero elements.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string copyEdgeText;
			if (CopyEdge != null)
			{
				copyEdgeText = CopyEdge.getText();
			}
			else
			{
				copyEdgeText = "";
			}
			string originalEdgeText;
			if (OriginalEdge != null)
			{
				originalEdgeText = OriginalEdge.getText();
			}
			else
			{
				originalEdgeText = "";
			}
			int multiEdgeCount;
			if (MultiEdgeList != null)
			{
				multiEdgeCount = MultiEdgeList.size();
			}
			else
			{
				multiEdgeCount = 0;
			}
			return new StringBuilder().append(base.DescribeOwner()).append(TSSystem.eol).append("\tremovedAsMultiEdge = ").append(RemovedAsMultiEdge).append(TSSystem.eol).append("\tmulti edge list has ").append(multiEdgeCount).append("elements").append(TSSystem.eol).append("\tcopyEdge = ").append(copyEdgeText).append(TSSystem.eol).append("\toriginalEdge = ").append(originalEdgeText).append(TSSystem.eol).append("\tdirected = ").append(Directed).append(TSSystem.eol).append("\tdummy = ").append(Dummy).ToString();
		}

		internal TSEdge CopyEdge;

		internal TSEdge OriginalEdge;

		internal bool RemovedAsMultiEdge;

		internal TSDList MultiEdgeList;

		internal bool Directed;

		internal bool Dummy;
	}

	/// <summary>
	/// Adds two traversal flags to the multi-edge record; the constructor takes the narrower
	/// GraphAlgorithmData owner but only forwards to the base.
	/// </summary>
	[SourceFile(null)]
	internal class TraversableEdgeRecord : MultiEdgeRecord
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TraversableEdgeRecord(TSEdge edge, GraphAlgorithmData data) : base(edge, data)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			string text = base.DescribeOwner();
			// Presizes the builder for the base text, one line break and 32 spare characters for
			// the two extra lines, so the appends rarely need to grow the buffer.
			StringBuilder stringBuilder = new StringBuilder(String.instancehelper_length(text) + String.instancehelper_length(TSSystem.eol) * 1 + 32);
			stringBuilder.append(text);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\ttraversed = ");
			stringBuilder.append(this.Traversed);
			stringBuilder.append(TSSystem.eol);
			stringBuilder.append("\tdummyReversedEdge = ");
			stringBuilder.append(this.DummyReversedEdge);
			return stringBuilder.ToString();
		}

		internal bool Traversed;

		internal bool DummyReversedEdge;
	}

	/// <summary>
	/// Algorithm state whose node wrappers are NodeRecord and edge wrappers ReversibleEdgeRecord;
	/// every accessor below fetches the wrapper through GetWrapper and casts it, so each assumes
	/// the wrapper was made by the factory methods here.
	/// </summary>
	[SourceFile(null)]
	internal class NetworkState : DisconnectedGraphData
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeLists()
		{
			this.outputEdges = new TSDList();
			this.actionStack = new TSDList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NetworkState()
		{
			this.InitializeLists();
		}

		/// <summary>
		/// These factory overrides fix the wrapper type for each node and edge, which is what the
		/// casts in the accessors rely on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override NodeBackedObject CreateNodeWrapper(TSNode node)
		{
			return new NodeRecord(node, this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge edge)
		{
			return new ReversibleEdgeRecord(edge, this);
		}

		internal virtual bool IsChanged()
		{
			return this.changed;
		}

		internal virtual void SetChanged(bool value)
		{
			int num = value ? 1 : 0;
			this.changed = (num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSEdge GetReversedEdge(TSEdge edge)
		{
			return ((ReversibleEdgeRecord)this.GetWrapper(edge)).ReversedEdge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetReversedEdge(TSEdge edge, TSEdge reversedEdge)
		{
			((ReversibleEdgeRecord)this.GetWrapper(edge)).ReversedEdge = reversedEdge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSEdge GetNextEdge(TSEdge edge)
		{
			return ((ReversibleEdgeRecord)this.GetWrapper(edge)).NextEdge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetNextEdge(TSEdge edge, TSEdge nextEdge)
		{
			((ReversibleEdgeRecord)this.GetWrapper(edge)).NextEdge = nextEdge;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual int GetWeight(TSEdge edge)
		{
			return ((ReversibleEdgeRecord)this.GetWrapper(edge)).Weight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetWeight(TSEdge edge, int weight)
		{
			((ReversibleEdgeRecord)this.GetWrapper(edge)).Weight = weight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsReversed(TSEdge edge)
		{
			return ((ReversibleEdgeRecord)this.GetWrapper(edge)).Reversed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetReversed(TSEdge edge, bool reversed)
		{
			int num = reversed ? 1 : 0;
			((ReversibleEdgeRecord)this.GetWrapper(edge)).Reversed = (num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsTouched(TSEdge edge)
		{
			return ((ReversibleEdgeRecord)this.GetWrapper(edge)).Touched;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetTouched(TSEdge edge, bool touched)
		{
			int num = touched ? 1 : 0;
			((ReversibleEdgeRecord)this.GetWrapper(edge)).Touched = (num != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSNode GetReplacementNode(TSNode node)
		{
			return ((NodeRecord)this.GetWrapper(node)).ReplacementNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetReplacementNode(TSNode node, TSNode replacementNode)
		{
			((NodeRecord)this.GetWrapper(node)).ReplacementNode = replacementNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual TSNode GetLinkedNode(TSNode node)
		{
			return ((NodeRecord)this.GetWrapper(node)).LinkedNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetLinkedNode(TSNode node, TSNode linkedNode)
		{
			GraphOwnedObject wrapper = this.GetWrapper(node);
			((NodeRecord)wrapper).LinkedNode = linkedNode;
		}

		internal virtual TSDList GetOutputEdges()
		{
			return this.outputEdges;
		}

		/// <summary>
		/// The stack's top is index 0: PushAction inserts at the front and PopAction removes from
		/// it, so the last action pushed comes out first; PopAction returns null on an empty stack.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual NetworkAction PopAction()
		{
			if (this.actionStack.size() > 0)
			{
				return (NetworkAction)this.actionStack.remove(0);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void PushAction(NetworkAction action)
		{
			this.actionStack.add(0, action);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsActionStackEmpty()
		{
			return this.actionStack.isEmpty();
		}

		/// <summary>
		/// Unlike PopAction there is no emptiness check here, so test IsActionStackEmpty first when
		/// the stack may be empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual NetworkAction PeekAction()
		{
			return (NetworkAction)this.actionStack.get(0);
		}

		/// <summary>
		/// Summarizes the state as counts of output edges and stacked actions plus the changed
		/// flag; a null list reports zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			int outputEdgeCount;
			if (this.outputEdges != null)
			{
				outputEdgeCount = this.outputEdges.size();
			}
			else
			{
				outputEdgeCount = 0;
			}
			int actionCount;
			if (this.actionStack != null)
			{
				actionCount = this.actionStack.size();
			}
			else
			{
				actionCount = 0;
			}
			return new StringBuilder().append("\toutput edge list has ").append(outputEdgeCount).append(" edges").append(TSSystem.eol).append("\taction stack has ").append(actionCount).append(" elements").append(TSSystem.eol).append("\thas changed = ").append(this.changed).ToString();
		}

		private TSDList outputEdges;

		private TSDList actionStack;

		private bool changed;
	}

	/// <summary>
	/// One entry on the NetworkState action stack: a kind code, one edge, one node and a list of
	/// edges; a new action has kind 0, matching ActionKindZero, and an empty edge list.
	/// </summary>
	[SourceFile(null)]
	internal class NetworkAction : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize()
		{
			kind = 0;
			this.edges = new TSDList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NetworkAction()
		{
			this.Initialize();
		}

		internal virtual int GetKind()
		{
			return kind;
		}

		internal virtual void SetKind(int value)
		{
			kind = value;
		}

		internal virtual TSEdge GetEdge()
		{
			return this.edge;
		}

		internal virtual void SetEdge(TSEdge edge)
		{
			this.edge = edge;
		}

		internal virtual TSDList GetEdges()
		{
			return this.edges;
		}

		internal virtual TSNode GetNode()
		{
			return this.node;
		}

		internal virtual void SetNode(TSNode node)
		{
			this.node = node;
		}

		private int kind;

		private TSEdge edge;

		private TSDList edges;

		private TSNode node;

		internal const int ActionKindZero = 0;

		internal const int ActionKindOne = 1;

		internal const int ActionKindTwo = 2;

		internal const int ActionKindThree = 3;
	}

	/// <summary>
	/// Edge record used by NetworkState, adding a next-edge link, a reversed-edge link, a weight
	/// and two flags to the multi-edge fields.
	/// </summary>
	[SourceFile(null)]
	internal class ReversibleEdgeRecord : MultiEdgeRecord
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReversibleEdgeRecord(TSEdge edge, DisconnectedGraphData data) : base(edge, data)
		{
			// This calls this class's own private InitializeFields, after the base constructor has
			// run, so every record starts with weight 1.
			this.InitializeFields();
		}

		private void InitializeFields()
		{
			this.Weight = 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override string DescribeOwner()
		{
			return new StringBuilder().append(base.DescribeOwner()).append(TSSystem.eol).append("\tweight = ").append(this.Weight).append(TSSystem.eol).append("\treversed = ").append(this.Reversed).append(TSSystem.eol).append("\touched = ").append(this.Touched).ToString();
		}

		internal TSEdge NextEdge;

		internal TSEdge ReversedEdge;

		internal int Weight;

		internal bool Touched;

		internal bool Reversed;
	}

	/// <summary>
	/// Node record used by NetworkState; both links start null, so NetworkState's getters return
	/// null until a setter runs.
	/// </summary>
	[SourceFile(null)]
	internal class NodeRecord : ReflexiveEdgeState
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeRecord(TSNode node, DisconnectedGraphData data) : base(node, data)
		{
			this.InitializeFields();
		}

		private void InitializeFields()
		{
			this.LinkedNode = null;
			this.ReplacementNode = null;
		}

		internal TSNode LinkedNode;

		internal TSNode ReplacementNode;
	}

	/// <summary>
	/// Augmenting-path maximum-flow solver that honours edge and node capacities. One map holds
	/// flows for both edges and nodes; a node's flow is the amount entering it through forward path
	/// steps, and its node capacity limits that amount.
	/// </summary>
	[SourceFile(null)]
	public class MaxFlowSolver : GraphProcessor
	{
		/// <summary>
		/// Reads the value Setup stored; Setup gives every node and edge of the graph an entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetCapacity(PrinoVanMember member)
		{
			return ((Integer)capacities.get(member)).intValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetCapacity(PrinoVanMember member, int capacity)
		{
			this.capacities.put(member, new Integer(capacity));
		}

		/// <summary>
		/// Each node has two search sides: an entry side, tracked by forwardVisited and queued with
		/// flag false, and an exit side, tracked by backwardVisited and queued with flag true.
		/// Scanning an exit side makes the node's own entry side reachable. It then follows
		/// out-edges with spare capacity to their targets' entry sides, recording each edge in
		/// forwardEdges. Reaching the sink ends the search at once with the built path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List ScanForward(TSNode node)
		{
			List list = null;
			// The source is skipped here, so its entry side is queued only if an edge leads back
			// into it.
			if (node != this.source && !this.forwardVisited.contains(node))
			{
				this.forwardVisited.add(node);
				this.queue[this.queueSize] = node;
				this.scanForwardFlags[this.queueSize] = false;
				this.queueSize++;
			}
			Iterator iterator = node.outEdges().iterator();
			while (iterator.hasNext() && list == null)
			{
				TSEdge tsedge = (TSEdge)iterator.next();
				if (this.GetFlow(tsedge) < this.GetCapacity(tsedge))
				{
					TSNode targetNode = tsedge.getTargetNode();
					if (targetNode == this.sink)
					{
						// The sink is never queued; this forwardEdges entry is where BuildPath
						// starts.
						this.forwardEdges.put(this.sink, tsedge);
						list = this.BuildPath();
					}
					else if (!this.forwardVisited.contains(targetNode))
					{
						this.forwardEdges.put(targetNode, tsedge);
						this.forwardVisited.add(targetNode);
						this.queue[this.queueSize] = targetNode;
						this.scanForwardFlags[this.queueSize] = false;
						this.queueSize++;
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Pushes the bottleneck amount along the path, walking from the source. An edge whose
		/// source is the current node is used forwards, so its flow and its target's node flow
		/// rise. Otherwise it is used backwards, so both fall and the walk moves to the edge's
		/// source. Example with bottleneck 2: s-&gt;a adds 2 to that edge and to a. A reverse step
		/// over b-&gt;a then takes 2 from that edge and from a, leaving a's node flow unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Augment(List list)
		{
			int num = this.GetBottleneck(list);
			TSNode tsnode = this.source;
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				TSEdge tsedge = (TSEdge)iterator.next();
				if (tsedge.getSourceNode() == tsnode)
				{
					this.SetFlow(tsedge, this.GetFlow(tsedge) + num);
					this.SetFlow(tsedge.getTargetNode(), this.GetFlow(tsedge.getTargetNode()) + num);
					tsnode = tsedge.getTargetNode();
				}
				else
				{
					this.SetFlow(tsedge, this.GetFlow(tsedge) - num);
					this.SetFlow(tsedge.getTargetNode(), this.GetFlow(tsedge.getTargetNode()) - num);
					tsnode = tsedge.getSourceNode();
				}
			}
		}

		/// <summary>
		/// Missing entries read as 0, which is how every node and edge starts after Begin clears
		/// the map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetFlow(PrinoVanMember member)
		{
			int result = 0;
			Integer integer = (Integer)this.flows.get(member);
			if (integer != null)
			{
				result = integer.intValue();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetFlow(PrinoVanMember member, int flow)
		{
			this.flows.put(member, new Integer(flow));
		}

		/// <summary>
		/// Scans a node's entry side. Its exit side becomes reachable only while the node's flow is
		/// below its capacity. Each in-edge carrying flow can be undone, which reaches the exit
		/// side of that edge's source; the edge is stored in backwardEdges under that source node.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScanBackward(TSNode node)
		{
			if (!this.backwardVisited.contains(node) && this.GetFlow(node) < this.GetCapacity(node))
			{
				this.backwardVisited.add(node);
				this.queue[this.queueSize] = node;
				this.scanForwardFlags[this.queueSize] = true;
				this.queueSize++;
			}
			Iterator iterator = node.inEdges().iterator();
			while (iterator.hasNext())
			{
				TSEdge tsedge = (TSEdge)iterator.next();
				if (this.GetFlow(tsedge) > 0)
				{
					TSNode sourceNode = tsedge.getSourceNode();
					if (!this.backwardVisited.contains(sourceNode))
					{
						this.backwardEdges.put(sourceNode, tsedge);
						this.backwardVisited.add(sourceNode);
						this.queue[this.queueSize] = sourceNode;
						this.scanForwardFlags[this.queueSize] = true;
						this.queueSize++;
					}
				}
			}
		}

		/// <summary>
		/// Returns the most the path can carry: spare capacity for forward edges, current flow for
		/// backward edges, and spare node capacity for a node entered and left by forward edges.
		/// Example: s-&gt;a has capacity 5 and flow 2, a-&gt;t has capacity 4 and flow 0, and node
		/// a has capacity 3 and flow 2. The first edge gives 3, the second gives 4, then node a
		/// gives 1, so 1 is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int GetBottleneck(List list)
		{
			// Starting at int.MaxValue lets the first step set the value; a built path holds at
			// least the edge into the sink.
			int bottleneck = 2147483647;
			TSNode tsnode = this.source;
			int afterForward = 0;
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				TSEdge tsedge = (TSEdge)iterator.next();
				int residual;
				if (tsedge.getSourceNode() == tsnode)
				{
					residual = this.GetCapacity(tsedge) - this.GetFlow(tsedge);
					if (residual < bottleneck)
					{
						bottleneck = residual;
					}
					// afterForward is nonzero only when the previous step was a forward edge, so node
					// capacity is charged only when flow truly passes through the node; the
					// source's capacity is never charged.
					if (afterForward != 0)
					{
						residual = this.GetCapacity(tsnode) - this.GetFlow(tsnode);
						if (residual < bottleneck)
						{
							bottleneck = residual;
						}
					}
					afterForward = 1;
					tsnode = tsedge.getTargetNode();
				}
				else
				{
					residual = this.GetFlow(tsedge);
					if (residual < bottleneck)
					{
						bottleneck = residual;
					}
					afterForward = 0;
					tsnode = tsedge.getSourceNode();
				}
			}
			return bottleneck;
		}

		/// <summary>
		/// Breadth-first search that starts from the source's exit side after clearing all search
		/// state. Returns the first path found as an edge list, or null once the sink cannot be
		/// reached, which ends Compute.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List FindAugmentingPath()
		{
			List result = null;
			this.backwardVisited.clear();
			this.forwardVisited.clear();
			this.queueSize = 1;
			this.queue[0] = this.source;
			this.scanForwardFlags[0] = true;
			this.backwardVisited.add(this.source);
			this.forwardEdges.clear();
			this.backwardEdges.clear();
			// queueSize grows while this loop runs, so newly queued sides are scanned in the same
			// loop; the loop stops right after the scan that finds a path.
			for (int i = 0; i < this.queueSize; i++)
			{
				if (result != null)
				{
					break;
				}
				TSNode tsnode = this.queue[i];
				if (this.scanForwardFlags[i])
				{
					result = this.ScanForward(tsnode);
				}
				else
				{
					this.ScanBackward(tsnode);
				}
			}
			return result;
		}

		/// <summary>
		/// Walks back from the sink, alternating between forwardEdges on entry sides and
		/// backwardEdges on exit sides. A missing entry means that side was reached from the other
		/// side of the same node, so the walk only switches side. It stops at the source's exit
		/// side, and reversing orders the edges from source to sink.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List BuildPath()
		{
			List path = new ObjectLinkedList();
			TSNode tsnode = this.sink;
			int backward = 0;
			// The test on backward keeps the loop going at the source's entry side, which is not
			// where the search began.
			while (tsnode != this.source || backward == 0)
			{
				TSEdge tsedge;
				if (backward != 0)
				{
					tsedge = (TSEdge)this.backwardEdges.get(tsnode);
					if (tsedge != null)
					{
						path.add(tsedge);
						tsnode = tsedge.getTargetNode();
					}
					backward = 0;
				}
				else
				{
					tsedge = (TSEdge)this.forwardEdges.get(tsnode);
					if (tsedge != null)
					{
						path.add(tsedge);
						tsnode = tsedge.getSourceNode();
					}
					backward = 1;
				}
			}
			Collections.reverse(path);
			return path;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MaxFlowSolver()
		{
			this.source = null;
			this.sink = null;
			this.capacities = new TSHashMap();
			this.flows = new TSHashMap();
			this.backwardVisited = new ObjectHashSet();
			this.forwardVisited = new ObjectHashSet();
			this.backwardEdges = new TSHashMap();
			this.forwardEdges = new TSHashMap();
			TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);
		}

		/// <summary>
		/// Checks the input and returns the code of the first problem found, in this order. It
		/// returns 1 without an owner, 3 without a parent owner, and 12 or 14 when the source or
		/// sink is missing. It returns 13 or 15 when that node is not an owned node of the graph,
		/// 16 when any node or edge capacity is negative, and 0 otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			int result = 0;
			AlgorithmData see = base.GetOwner();
			AlgorithmData see2 = base.GetParentOwner();
			if (see == null)
			{
				result = 1;
			}
			else if (see2 == null)
			{
				result = 3;
			}
			else if (((LabelledNetwork)see).GetSourceNode() == null)
			{
				result = 12;
			}
			else if (((LabelledNetwork)see).GetSourceNode().getOwnerGraph() != ((LabelledNetwork)see).GetGraph() || !((LabelledNetwork)see).GetSourceNode().isOwned())
			{
				result = 13;
			}
			else if (((LabelledNetwork)see).GetSinkNode() == null)
			{
				result = 14;
			}
			else if (((LabelledNetwork)see).GetSinkNode().getOwnerGraph() != ((LabelledNetwork)see).GetGraph() || !((LabelledNetwork)see).GetSinkNode().isOwned())
			{
				result = 15;
			}
			else
			{
				LabelledNetwork network = (LabelledNetwork)see;
				PrinoVan prinovan = network.GetGraph();
				int num = 0;
				Iterator iterator = prinovan.nodes().iterator();
				while (iterator.hasNext() && num == 0)
				{
					// Nodes without a stored capacity report int.MaxValue, so they pass this
					// check.
					TSNode tsnode = (TSNode)iterator.next();
					if (network.GetNodeCapacity(tsnode) < 0)
					{
						num = 1;
					}
				}
				iterator = prinovan.edges().iterator();
				while (iterator.hasNext() && num == 0)
				{
					TSEdge tsedge = (TSEdge)iterator.next();
					if (network.GetEdgeCapacity(tsedge) < 0)
					{
						num = 1;
					}
				}
				if (num != 0)
				{
					result = 16;
				}
			}
			return result;
		}

		/// <summary>
		/// Resets the output FlowState before a run: no visited nodes, total flow 0 and every edge
		/// flow 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			FlowState flowState = (FlowState)base.GetParentOwner();
			PrinoVan prinovan = flowState.GetGraph();
			flowState.GetVisitedNodes().clear();
			flowState.SetFlowValue(0);
			if (prinovan != null)
			{
				Iterator iterator = prinovan.edges().iterator();
				while (iterator.hasNext())
				{
					TSEdge edge = (TSEdge)iterator.next();
					flowState.SetEdgeFlow(edge, 0);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Begin()
		{
			// Clearing the flow map makes each run start from zero flow, not from an earlier
			// result.
			base.Begin();
			this.flows.clear();
		}

		/// <summary>
		/// Copies source, sink and every node and edge capacity from the network; the search and
		/// bottleneck read capacities only from this copy, so Setup has to run before Compute.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Setup()
		{
			LabelledNetwork network = (LabelledNetwork)base.GetOwner();
			PrinoVan prinovan = network.GetGraph();
			this.source = network.GetSourceNode();
			this.sink = network.GetSinkNode();
			Iterator iterator = prinovan.nodes().iterator();
			while (iterator.hasNext())
			{
				TSNode tsnode = (TSNode)iterator.next();
				this.SetCapacity(tsnode, network.GetNodeCapacity(tsnode));
			}
			iterator = prinovan.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge tsedge = (TSEdge)iterator.next();
				this.SetCapacity(tsedge, network.GetEdgeCapacity(tsedge));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			LabelledNetwork network = (LabelledNetwork)this.GetOwner();
			PrinoVan prinovan = network.GetGraph();
			// Each node is queued at most once per side, so twice the node count bounds the queue.
			this.queue = new TSNode[prinovan.numberOfNodes() * 2];
			this.scanForwardFlags = new bool[prinovan.numberOfNodes() * 2];
			for (List list = this.FindAugmentingPath(); list != null; list = this.FindAugmentingPath())
			{
				this.Augment(list);
			}
			return 0;
		}

		/// <summary>
		/// Publishes every edge flow and the total flow, taken from the sink's node flow. It also
		/// publishes the nodes queued by the final, unsuccessful search, which are those that
		/// search reached from the source.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Finish()
		{
			LabelledNetwork network = (LabelledNetwork)base.GetOwner();
			FlowState flowState = (FlowState)base.GetParentOwner();
			PrinoVan prinovan = network.GetGraph();
			flowState.Initialize(prinovan);
			Iterator iterator = prinovan.edges().iterator();
			while (iterator.hasNext())
			{
				TSEdge tsedge = (TSEdge)iterator.next();
				flowState.SetEdgeFlow(tsedge, this.GetFlow(tsedge));
			}
			flowState.SetFlowValue(this.GetFlow(this.sink));
			ObjectHashSet.InitializeClass();
			// A node can sit in the queue twice, once per side, so this set stops it being added
			// twice.
			Set visited = new ObjectHashSet(this.queueSize);
			int i = 0;
			while (i < this.queueSize)
			{
				TSNode tsnode = this.queue[i];
				if (!visited.contains(tsnode))
				{
					flowState.GetVisitedNodes().add(tsnode);
					visited.add(tsnode);
				}
				i++;
			}
		}

		private TSNode source;

		private TSNode sink;

		/// <summary>
		/// Keyed by both nodes and edges; flows below uses the same keys.
		/// </summary>
		private Map capacities;

		private Map flows;

		private TSNode[] queue;

		private int queueSize;

		private bool[] scanForwardFlags;

		private Set backwardVisited;

		private Set forwardVisited;

		private Map backwardEdges;

		private Map forwardEdges;
	}

	/// <summary>
	/// Input for MaxFlowSolver: a source and sink, edge capacities kept in each edge's
	/// CapacitatedEdgeState wrapper, and node capacities kept in a map.
	/// </summary>
	[SourceFile(null)]
	public class LabelledNetwork : AbstractGraphObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetEdgeCapacity(TSEdge edge)
		{
			return ((CapacitatedEdgeState)this.GetWrapper(edge)).capacity;
		}

		/// <summary>
		/// A node with no stored capacity is unbounded and reports int.MaxValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override int GetNodeCapacity(TSNode node)
		{
			Integer integer = (Integer)this.nodeCapacities.get(node);
			if (integer != null)
			{
				return integer.intValue();
			}
			return int.MaxValue;
		}

		internal override TSNode GetSourceNode()
		{
			return this.sourceNode;
		}

		internal override TSNode GetSinkNode()
		{
			return this.sinkNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LabelledNetwork(PrinoVan graph) : base(graph)
		{
			this.nodeCapacities = new TSHashMap(graph.numberOfNodes());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override EdgeHolderBase CreateEdgeWrapper(TSEdge edge)
		{
			return new CapacitatedEdgeState(edge, this);
		}

		internal override bool HasNodeCapacity()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetNodeCapacity(TSNode node, int capacity)
		{
			this.nodeCapacities.put(node, new Integer(capacity));
		}

		internal override bool HasEdgeCapacity()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetEdgeCapacity(TSEdge edge, int capacity)
		{
			((CapacitatedEdgeState)this.GetWrapper(edge)).capacity = capacity;
		}

		internal override bool HasSourceNode()
		{
			return true;
		}

		internal override void SetSourceNode(TSNode node)
		{
			this.sourceNode = node;
		}

		internal override bool HasSinkNode()
		{
			return true;
		}

		internal override void SetSinkNode(TSNode node)
		{
			this.sinkNode = node;
		}

		/// <summary>
		/// Adds source and sink text to the base description; a missing node prints as empty text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			string sourceText;
			if (this.sourceNode != null)
			{
				sourceText = this.sourceNode.getText();
			}
			else
			{
				sourceText = "";
			}
			string sinkText;
			if (this.sinkNode != null)
			{
				sinkText = this.sinkNode.getText();
			}
			else
			{
				sinkText = "";
			}
			return new StringBuilder().append(base.GetDataName()).append(TSSystem.eol).append("\tsource node = ").append(sourceText).append(TSSystem.eol).append("\tsink node = ").append(sinkText).ToString();
		}

		private TSNode sourceNode;

		private TSNode sinkNode;

		private Map nodeCapacities;
	}
}
