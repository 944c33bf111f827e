/*
 * Splits a graph's nodes into clusters whose summed node ranks come close to a target weight, then
 * hands the clusters to the parent owner. Compute links every node and edge to itself in the
 * ElementDataMap context, derives the target weight and the cost exponent, and calls Partition.
 * Partition bisects heavy parts while the total cost falls, then splits further for mode-2
 * constraints and for the minimum part count. Bisect runs a force layout and a minimum cut on the
 * same data, keeps one of the two results, and builds two new part graphs that link back to the
 * original nodes. Its outcome is passed on through the firstHalf, secondHalf and useForceResult
 * fields.
 */
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using java.util;
namespace com.soldetro.common
{
	[SourceFile("_sc_cl_om_TSNClustering.java")]
	internal class GraphPartitioner : EdgeNormalizer
	{
      /// <summary>
      /// Summed node rank each part aims for; Compute sets it before Partition, and GetCost and the
      /// split test in Partition read it.
      /// </summary>
      private double targetWeight;
      /// <summary>
      /// Result lists of original graph nodes, one list per part; Compute resets it on each run and
      /// AddCluster appends to it.
      /// </summary>
      private List clusters;
      /// <summary>
      /// Power applied to the squared deviation in GetCost; Compute sets it to the context scale
      /// times 0.75, clamped to the range 0.001 to 10.
      /// </summary>
      private double exponent;
      /// <summary>
      /// The two part graphs built by the last Bisect call, or null when that call had one node or
      /// fewer; Partition reads them right after each call.
      /// </summary>
      private PrinoVan firstHalf;
      private PrinoVan secondHalf;
      /// <summary>
      /// Whether the last Bisect kept the force-layout result; when true, the next Bisect seeds the
      /// layout with the weights stored by that call and pins them.
      /// </summary>
      private bool useForceResult;
      
      public GraphPartitioner()
         : base()
      {
         // Default only; Compute replaces it with a scaled and clamped value.
         this.exponent = 0.75;
         this.useForceResult = false;
         this.InitializeDefaults();
      }
      
      protected internal virtual void SetTargetWeight(double d)
      {
         this.targetWeight = (double)d;
      }
      
      /// <summary>
      /// Splits graph in stages and records each final part through AddCluster. In repeated passes,
      /// each part heavier than targetWeight and not yet rejected is bisected, and the split is
      /// kept only if the total cost drops and both halves exist. Passes end when one keeps nothing
      /// or the part count reaches the limit. Then constrained nodes are separated, and the largest
      /// parts are bisected until the count reaches Level2.
      /// </summary>
      private void Partition(PrinoVan graph)
      {
         ObjectHashSet rejected = new ObjectHashSet();
         LayoutContext context = (LayoutContext)this.GetOwner();
         ElementDataMap dataMap = (ElementDataMap)this.GetContext();
         // When the limit is below Level2, both drop to 1, so the cost-driven stage is skipped and
         // the final loop needs only one part.
         if (context.GetLimit() < context.GetLevel2())
         {
            context.SetLimit(1);
            context.SetLevel2(1);
         }
         List parts = new ObjectLinkedList();
         parts.add((object)graph);
         // Running total cost of all parts, updated with each accepted split so later candidates
         // are judged against the current total.
         double cost = this.GetTotalCost(parts);
         if (context.GetLimit() > 1)
         {
            bool improved;
            do
            {
               // Bisect always returns a new list, so the pass walks parts as they stood at its
               // start while accepted splits collect in current; halves made in this pass are
               // examined only in the next one.
               List current = parts;
               improved = false;
               Iterator partIterator = parts.iterator();
               while (partIterator.hasNext())
               {
                  PrinoVan candidate = (PrinoVan)partIterator.next();
                  double candidateCost = this.GetCost(candidate);
                  double candidateWeight = 0.0;
                  Iterator rankIterator = candidate.nodes().iterator();
                  while (rankIterator.hasNext())
                  {
                     TSNode rankNode = (TSNode)rankIterator.next();
                     // A part's weight is the sum of the ranks of the original nodes its nodes
                     // stand for.
                     candidateWeight = candidateWeight + context.GetNodeRank(dataMap.GetPartner(rankNode));
                  }
                  if (candidateWeight > this.targetWeight && !((java.util.Set)rejected).contains((object)candidate))
                  {
                     // Cost if the candidate were replaced by its halves. Example with target 12
                     // and exponent 0.75: a part of weight 20 costs 64^0.75 ≈ 22.6, and halves of
                     // 10 and 10 cost 4^0.75 ≈ 2.83 each, so the total drops by about 17 and the
                     // split is kept.
                     double newCost = cost - candidateCost;
                     List split = this.Bisect(candidate, current);
                     newCost = newCost + this.GetCost(this.firstHalf);
                     newCost = newCost + this.GetCost(this.secondHalf);
                     // GetCost gives a null half 1.0E+30, so a part of one node never passes this
                     // test.
                     if (newCost < cost && this.firstHalf != null && this.secondHalf != null)
                     {
                        cost = newCost;
                        improved = true;
                        current = split;
                        // The input graph keeps its data-map entries; only replaced intermediate
                        // part graphs are cleared.
                        if (candidate != graph)
                        {
                           dataMap.RemoveGraphEntries(candidate);
                        }
                     }
                     else
                     {
                        ((java.util.Set)rejected).add((object)candidate);
                        // Bisect pointed each original node's parent at a node of a discarded
                        // half; resetting it to the candidate's own node keeps the parent lookups
                        // in SeparateConstrainedNodes pointing into a live part.
                        Iterator nodeIterator = candidate.nodes().iterator();
                        while (nodeIterator.hasNext())
                        {
                           TSNode node = (TSNode)nodeIterator.next();
                           TSNode partner = dataMap.GetPartner(node);
                           dataMap.SetParent(partner, node);
                        }
                        // Both halves are discarded, so their data-map entries are cleared as
                        // well.
                        if (this.firstHalf != null)
                        {
                           dataMap.RemoveGraphEntries(this.firstHalf);
                        }
                        if (this.secondHalf != null)
                        {
                           dataMap.RemoveGraphEntries(this.secondHalf);
                        }
                     }
                     // Checked after every attempted split, accepted or not; reaching the limit
                     // ends both the pass and the outer loop.
                     if (current.size() >= context.GetLimit())
                     {
                        improved = false;
                        break;
                     }
                  }
               }
               parts = current;
            }
            while (improved);
         }
         List result = this.SeparateConstrainedNodes(parts, graph);
         while (result.size() < context.GetLevel2())
         {
            PrinoVan largest = null;
            // Starting at 1 means only parts with two or more nodes qualify, and among equal sizes
            // the first one found wins; if no part qualifies, the loop stops short of Level2.
            int largestSize = 1;
            Iterator resultIterator = result.iterator();
            while (resultIterator.hasNext())
            {
               PrinoVan part = (PrinoVan)resultIterator.next();
               if (part.numberOfNodes() > largestSize)
               {
                  largestSize = part.numberOfNodes();
                  largest = part;
               }
            }
            if (largest == null)
            {
               break;
            }
            // This split is unconditional; cost is not consulted here.
            result = this.Bisect(largest, result);
            if (largest != graph)
            {
               dataMap.RemoveGraphEntries(largest);
            }
         }
         // Compute leaves an empty list here, so a non-empty result replaces it with an array list
         // sized to the part count.
         if (this.clusters == null || this.clusters.isEmpty())
         {
            if (!result.isEmpty())
            {
               TSArrayList.InitializeStatics();
               this.clusters = (List)(new TSArrayList(result.size()));
            }
         }
         Iterator clusterIterator = result.iterator();
         while (clusterIterator.hasNext())
         {
            PrinoVan part = (PrinoVan)clusterIterator.next();
            // Each part becomes one cluster of original nodes.
            this.AddCluster(part.nodes());
         }
      }
      
      /// <summary>
      /// Returns a new list equal to list with graph removed and the two halves appended, and
      /// stores the halves in firstHalf and secondHalf. A graph of one node or fewer yields an
      /// unchanged copy of list with both halves null. A force layout and a minimum cut both run on
      /// the same ranks and edge values, and the chosen result decides which nodes go to each half.
      /// </summary>
      private List Bisect(PrinoVan graph, List list)
      {
         this.firstHalf = null;
         this.secondHalf = null;
         if (graph.numberOfNodes() <= 1)
         {
            return (List)(new TSArrayList((Collection)list));
         }
         LayoutContext context = (LayoutContext)this.GetOwner();
         ElementDataMap dataMap = (ElementDataMap)this.GetContext();
         ForceLayoutAlgorithm forceLayout = new ForceLayoutAlgorithm();
         ScaledNodeModel scaledModel = new ScaledNodeModel(graph);
         scaledModel.SetDefaultValue(context.GetDefaultValue());
         NodeDoubleMap forceResult = new NodeDoubleMap(graph.numberOfNodes());
         ((EdgeNormalizer)forceLayout).SetOwner((AlgorithmData)scaledModel);
         ((EdgeNormalizer)forceLayout).SetParentOwner((AlgorithmData)forceResult);
         MinimumCutStep minimumCut = new MinimumCutStep();
         GraphAlgorithm cutInput = new GraphAlgorithm(graph);
         NodeDataStore cutResult = new NodeDataStore();
         ((EdgeNormalizer)minimumCut).SetOwner((AlgorithmData)cutInput);
         ((EdgeNormalizer)minimumCut).SetParentOwner((AlgorithmData)cutResult);
         // Seeding happens only when other parts exist and the previous call kept the force
         // result; the weights were stored on these nodes by that call.
         if (list.size() > 1 && this.useForceResult)
         {
            Iterator weightIterator = graph.nodes().iterator();
            while (weightIterator.hasNext())
            {
               TSNode node = (TSNode)weightIterator.next();
               scaledModel.SetValue(node, dataMap.GetWeight(node));
            }
            scaledModel.SetPinned(true);
         }
         // Ranks and edge values come from the original elements through the partner and edge-mate
         // links, so every level of splitting sees the original data.
         Iterator nodeIterator = graph.nodes().iterator();
         while (nodeIterator.hasNext())
         {
            TSNode node = (TSNode)nodeIterator.next();
            TSNode partner = dataMap.GetPartner(node);
            scaledModel.SetNodeRank(node, context.GetNodeRank(partner));
            cutInput.SetNodeRank(node, context.GetNodeRank(partner));
         }
         Iterator edgeIterator = graph.edges().iterator();
         while (edgeIterator.hasNext())
         {
            TSEdge edge = (TSEdge)edgeIterator.next();
            TSEdge mate = dataMap.GetEdgeMate(edge);
            ((GraphAttributeMap)scaledModel).SetEdgeValue(edge, ((GraphAttributeMap)context).GetEdgeValue(mate));
            ((GraphAttributeMap)cutInput).SetEdgeValue(edge, ((GraphAttributeMap)context).GetEdgeValue(mate));
         }
         forceLayout.SetSuppressed(true);
         forceLayout.Run();
         minimumCut.SetSuppressed(true);
         minimumCut.Run();
         forceResult = (NodeDoubleMap)forceLayout.GetParentOwner();
         cutResult = (NodeDataStore)minimumCut.GetParentOwner();
         List halves;
         // A tie goes to the force result, and the choice is remembered for the next call.
         if (forceResult.GetDefault() <= cutResult.GetWeight())
         {
            halves = forceResult.GetGroups();
            this.useForceResult = true;
         }
         else
         {
            halves = cutResult.GetGroups();
            this.useForceResult = false;
         }
         // The first two groups of the chosen result become the two halves.
         List firstNodes = (List)halves.get(0);
         List secondNodes = (List)halves.get(1);
         PrinoVan firstGraph = new PrinoVan();
         PrinoVan secondGraph = new PrinoVan();
         this.firstHalf = firstGraph;
         this.secondHalf = secondGraph;
         Iterator halfIterator = firstNodes.iterator();
         while (halfIterator.hasNext())
         {
            TSNode node = (TSNode)halfIterator.next();
            TSNode newNode = firstGraph.addNode();
            TSNode original = dataMap.GetPartner(node);
            // The new node points back to the original node, and both the original node and the
            // node being split now have the new node as their parent; the edge copy below depends
            // on the latter.
            dataMap.SetPartner(newNode, original);
            dataMap.SetParent(original, newNode);
            dataMap.SetParent(node, newNode);
            if (this.useForceResult)
            {
               // Stored so that a later Bisect of this half can seed its layout from these values.
               dataMap.SetWeight(newNode, forceResult.GetValue(node));
            }
         }
         halfIterator = secondNodes.iterator();
         while (halfIterator.hasNext())
         {
            TSNode node = (TSNode)halfIterator.next();
            TSNode newNode = secondGraph.addNode();
            TSNode original = dataMap.GetPartner(node);
            dataMap.SetPartner(newNode, original);
            dataMap.SetParent(original, newNode);
            dataMap.SetParent(node, newNode);
            if (this.useForceResult)
            {
               dataMap.SetWeight(newNode, forceResult.GetValue(node));
            }
         }
         // An edge is copied only when both of its ends landed in the same half, and its mate
         // still points at the original edge; edges across the cut are dropped. The interrupt
         // helper is polled every 5000 edges.
         int count = 0;
         Iterator copyIterator = graph.edges().iterator();
         while (copyIterator.hasNext())
         {
            if (count == 5000)
            {
               TSServiceInterruptHelper.isInterrupted();
               count = 0;
            }
            TSEdge edge = (TSEdge)copyIterator.next();
            TSNode source = dataMap.GetParent(edge.getSourceNode());
            TSNode target = dataMap.GetParent(edge.getTargetNode());
            PrinoVan ownerGraph = source.getOwnerGraph();
            if (ownerGraph == target.getOwnerGraph())
            {
               TSEdge mate = dataMap.GetEdgeMate(edge);
               TSEdge newEdge = ownerGraph.addEdge(source, target);
               dataMap.SetEdgeMate(newEdge, mate);
            }
            count++;
         }
         TSArrayList.InitializeStatics();
         // Two extra slots hold the halves appended after graph is removed.
         TSArrayList tSArrayList = new TSArrayList(list.size() + 2);
         ((List)tSArrayList).addAll((Collection)list);
         ((List)tSArrayList).remove((object)graph);
         ((List)tSArrayList).add((object)firstGraph);
         ((List)tSArrayList).add((object)secondGraph);
         return (List)tSArrayList;
      }
      
      private double GetTotalCost(List list)
      {
         double total = 0.0;
         Iterator graphIterator = list.iterator();
         while (graphIterator.hasNext())
         {
            PrinoVan graph = (PrinoVan)graphIterator.next();
            total = total + this.GetCost(graph);
         }
         return total;
      }
      
      /// <summary>
      /// Repeats until no mode-2 constraint has two distinct nodes in the same part. Each round
      /// finds every part holding two or more nodes of one such constraint and bisects it,
      /// unconditionally. A node's part is found through its parent link, which Bisect points at
      /// the newest part node. With no constraints the list is returned as given.
      /// </summary>
      private List SeparateConstrainedNodes(List list, PrinoVan graph)
      {
         LayoutContext context = (LayoutContext)this.GetOwner();
         ElementDataMap dataMap = (ElementDataMap)this.GetContext();
         List constraints = context.GetItems();
         if (constraints != null)
         {
            while (true)
            {
               // Duplicate-free, so a part shared under several constraints is bisected only once
               // per round.
               TSNoDuplicateList sharedGraphs = new TSNoDuplicateList();
               Iterator constraintIterator = constraints.iterator();
               while (constraintIterator.hasNext())
               {
                  NodeGroupConstraint constraint = (NodeGroupConstraint)constraintIterator.next();
                  if (constraint.GetMode() == 2 && constraint.getNodeList() != null)
                  {
                     ObjectHashSet seenGraphs = new ObjectHashSet();
                     ObjectHashSet.InitializeClass();
                     // Repeated entries in a node list are skipped, so a node listed twice does
                     // not mark its part as shared.
                     ObjectHashSet seenNodes = new ObjectHashSet(constraint.getNodeList().size());
                     Iterator nodeIterator = constraint.getNodeList().iterator();
                     while (nodeIterator.hasNext())
                     {
                        TSNode node = (TSNode)nodeIterator.next();
                        if (!((java.util.Set)seenNodes).contains((object)node))
                        {
                           PrinoVan ownerGraph = dataMap.GetParent(node).getOwnerGraph();
                           if (((java.util.Set)seenGraphs).contains((object)ownerGraph))
                           {
                              ((java.util.Set)sharedGraphs).add((object)ownerGraph);
                           }
                           else
                           {
                              ((java.util.Set)seenGraphs).add((object)ownerGraph);
                           }
                           ((java.util.Set)seenNodes).add((object)node);
                        }
                     }
                  }
               }
               if (((java.util.Set)sharedGraphs).isEmpty())
               {
                  break;
               }
               Iterator sharedIterator = ((java.util.Set)sharedGraphs).iterator();
               while (sharedIterator.hasNext())
               {
                  PrinoVan sharedGraph = (PrinoVan)sharedIterator.next();
                  list = this.Bisect(sharedGraph, list);
                  if (sharedGraph != graph)
                  {
                     dataMap.RemoveGraphEntries(sharedGraph);
                  }
               }
            }
         }
         return list;
      }
      
      /// <summary>
      /// Cost is |targetWeight − weight| raised to 2 × exponent, computed as the squared difference
      /// to the power exponent. For example, target 12, weight 8 and exponent 0.75 give 16^0.75 =
      /// 8. A null graph costs 1.0E+30, so a split that produced no halves is never kept.
      /// </summary>
      private double GetCost(PrinoVan graph)
      {
         if (graph == null)
         {
            return 1.0E+30;
         }
         ElementDataMap dataMap = (ElementDataMap)this.GetContext();
         LayoutContext context = (LayoutContext)this.GetOwner();
         double weight = 0.0;
         Iterator nodeIterator = graph.nodes().iterator();
         while (nodeIterator.hasNext())
         {
            TSNode node = (TSNode)nodeIterator.next();
            TSNode partner = dataMap.GetPartner(node);
            weight = weight + context.GetNodeRank(partner);
         }
         double difference = java.lang.Math.abs(this.targetWeight - weight);
         double cost = java.lang.Math.pow(difference * difference, this.exponent);
         return cost;
      }
      
      /// <summary>
      /// Appends a new cluster holding the original node behind each node of list; clusters must
      /// already be non-null.
      /// </summary>
      private void AddCluster(List list)
      {
         ElementDataMap dataMap = (ElementDataMap)this.GetContext();
         TSArrayList.InitializeStatics();
         TSArrayList tSArrayList = new TSArrayList(list.size());
         this.clusters.add((object)tSArrayList);
         Iterator nodeIterator = list.iterator();
         while (nodeIterator.hasNext())
         {
            TSNode node = (TSNode)nodeIterator.next();
            ((List)tSArrayList).add((object)dataMap.GetPartner(node));
         }
      }

      private void InitializeDefaults()
      {
      }
      
      /// <summary>
      /// Returns 1 without an owner. Otherwise it returns a validation code when a check fails: 20
      /// when a constraint's AreNodesInGraph is false, 22 for a default value other than 0, 1 or 2,
      /// 23 for a negative node rank, and 17 for a negative edge value. If every check passes, it
      /// returns 3 without a parent owner and 0 when both owners are set.
      /// </summary>
      protected internal override int GetStatus()
      {
         AlgorithmData owner = this.GetOwner();
         AlgorithmData parentOwner = this.GetParentOwner();
         int status;
         if (owner == null)
         {
            status = 1;
         }
         else if (parentOwner == null)
         {
            status = 3;
         }
         else
         {
            status = 0;
         }
         if (owner == null)
         {
            return status;
         }
         LayoutContext context = (LayoutContext)owner;
         PrinoVan graph = context.GetGraph();
         if (context.GetItems() != null)
         {
            Iterator constraintIterator = context.GetItems().iterator();
            while (constraintIterator.hasNext())
            {
               NodeGroupConstraint constraint = (NodeGroupConstraint)constraintIterator.next();
               if (!constraint.AreNodesInGraph(graph))
               {
                  return 20;
               }
            }
         }
         if (context.GetDefaultValue() != 0 && context.GetDefaultValue() != 1 && context.GetDefaultValue() != 2)
         {
            return 22;
         }
         Iterator nodeIterator = graph.nodes().iterator();
         while (nodeIterator.hasNext())
         {
            TSNode node = (TSNode)nodeIterator.next();
            if (context.GetNodeRank(node) < 0)
            {
               return 23;
            }
         }
         Iterator edgeIterator = graph.edges().iterator();
         while (edgeIterator.hasNext())
         {
            TSEdge edge = (TSEdge)edgeIterator.next();
            if (((GraphAttributeMap)context).GetEdgeValue(edge) < 0)
            {
               return 17;
            }
         }
         return status;
      }
      
      /// <summary>
      /// Left empty; the partitioning runs entirely in Compute.
      /// </summary>
      protected internal override void Prepare()
      {
      }
      
      protected internal override void Setup()
      {
      }
      
      protected internal override void ApplyProcessing()
      {
      }
      
      protected internal override void ApplyResult()
      {
      }
      
      /// <summary>
      /// Every method here casts GetContext() to ElementDataMap, which this supplies.
      /// </summary>
      internal override DisconnectedGraphData CreateContext()
      {
         return new ElementDataMap();
      }
      
      /// <summary>
      /// Resets clusters and links every node and edge to itself, so partner, parent and mate
      /// lookups start at the original graph. It then sets the target weight and runs Partition,
      /// and passes the clusters, empty for a graph with no nodes, to the NodeGroupIndex parent
      /// owner. Always returns 0.
      /// </summary>
      protected internal override int Compute()
      {
         TSServiceInterruptHelper.isInterrupted();
         LayoutContext context = (LayoutContext)this.GetOwner();
         ElementDataMap dataMap = (ElementDataMap)this.GetContext();
         PrinoVan graph = context.GetGraph();
         this.exponent = (double)(context.GetScale() * 0.75);
         if (this.exponent < 0.001)
         {
            this.exponent = 0.001;
         }
         if (this.exponent > 10.0)
         {
            this.exponent = 10.0;
         }
         this.clusters = (List)(new ObjectLinkedList());
         if (graph.numberOfNodes() > 0)
         {
            Iterator elementIterator = graph.nodes().iterator();
            while (elementIterator.hasNext())
            {
               TSNode node = (TSNode)elementIterator.next();
               dataMap.SetPartner(node, node);
               dataMap.SetParent(node, node);
            }
            elementIterator = graph.edges().iterator();
            while (elementIterator.hasNext())
            {
               TSEdge edge = (TSEdge)elementIterator.next();
               dataMap.SetEdgeMate(edge, edge);
            }
            double totalWeight = 0.0;
            Iterator weightIterator = graph.nodes().iterator();
            while (weightIterator.hasNext())
            {
               TSNode node = (TSNode)weightIterator.next();
               totalWeight = totalWeight + context.GetNodeRank(node);
            }
            double weight = (double)context.GetWeight();
            if (weight < 0.01)
            {
               weight = 0.01;
            }
            // Part count is sqrt(node count) divided by the clamped weight, bounded by Level2 and
            // the limit, then by the node count and by 1. Example: 100 nodes of rank 1 with weight
            // 1 and bounds 1 and 20 give 10 parts and a target of 100 / 10 + 2 × 100 / 100 = 12.
            double partCount = java.lang.Math.sqrt((double)graph.numberOfNodes()) / weight;
            if (partCount < context.GetLevel2())
            {
               partCount = context.GetLevel2();
            }
            if (partCount > context.GetLimit())
            {
               partCount = context.GetLimit();
            }
            if (partCount > graph.numberOfNodes())
            {
               partCount = graph.numberOfNodes();
            }
            if (partCount < 1.0)
            {
               partCount = 1.0;
            }
            // The second term adds twice the average node rank, so the target sits above an even
            // share of the total.
            this.SetTargetWeight(totalWeight / partCount + 2.0 * totalWeight / (double)graph.numberOfNodes());
            this.Partition(graph);
         }
         NodeGroupIndex groupIndex = (NodeGroupIndex)this.GetParentOwner();
         groupIndex.SetGroups(this.clusters);
         return 0;
      }

      protected internal virtual double GetTargetWeight()
      {
         return this.targetWeight;
      }
	}
}
