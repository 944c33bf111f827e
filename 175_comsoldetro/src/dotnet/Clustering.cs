/*
 * Exposes clustering settings for a graph as typed getters and setters. Each one reads or writes a
 * single named option in the service input data: graph-wide values are keyed to the graph, and
 * per-edge or per-node values to that edge or node. Reads go through the helper's typed accessors,
 * while writes go straight to the input data. Node-list constraints live in a constraint manager
 * that is itself stored as a graph option and is created on first need by
 * GetOrCreateConstraintManager. The add methods create it, while the read, remove and clear
 * methods leave it absent. Run only passes an operation code to the base.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util;
using com.soldetro.util.option;
using IKVM.Attributes;
using java.util;

namespace com.soldetro.dotnet
{
	[SourceFile(null), Implements(new string[] {
	"com.soldetro.dotnet.IEdgeIndexMap",
	"com.soldetro.dotnet.INodeRankMap"
	})]
	public class Clustering : GraphServiceBase, IEdgeIndexMap, INodeRankMap
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Clustering(TSServiceInputData tsserviceinputdata)
			: base(tsserviceinputdata)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeIndex(TSEdge tse)
		{
			// Serves IEdgeIndexMap with the edge's "clustering:edge:cost" option, so the index
			// returned here is the same value SetEdgeIndex writes.
			return GetHelper().getOptionAsInteger(GetInputData(), tse, "clustering:edge:cost");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetQuality()
		{
			return GetHelper().getOptionAsInteger(GetInputData(), GetGraph(), "clustering:graph:quality");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetMinNumberOfClusters()
		{
			return GetHelper().getOptionAsInteger(GetInputData(),
				GetGraph(), "clustering:graph:minNumberOfClusters");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeRank(TSNode tsn)
		{
			// Serves INodeRankMap with the node's "clustering:node:weight" option, the value
			// SetNodeRank writes.
			return GetHelper().getOptionAsInteger(GetInputData(), tsn, "clustering:node:weight");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetMaxNumberOfClusters()
		{
			return GetHelper().getOptionAsInteger(GetInputData(),
				GetGraph(), "clustering:graph:maxNumberOfClusters");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetBalance()
		{
			return GetHelper().getOptionAsDouble(GetInputData(), GetGraph(), "clustering:graph:balance");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetClusterSizeFactor()
		{
			return GetHelper().getOptionAsDouble(GetInputData(), GetGraph(),
				"clustering:graph:clusterSizeFactor");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstraintManager GetConstraintManager()
		{
			// The cast throws InvalidCastException if something other than a TSConstraintManager
			// was stored under this key. Null passes the cast, which is how
			// GetOrCreateConstraintManager detects that no manager exists yet.
			return (TSConstraintManager)GetHelper().getOption(GetInputData(),
				GetGraph(), "clustering:graph:constraintManager");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetConstraintManager(TSConstraintManager tsconstraintmanager)
		{
			GetInputData().setOption(GetGraph(), "clustering:graph:constraintManager", tsconstraintmanager);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private NodeListConstraint AddNodeListConstraint(List list, int i)
		{
			// Every constraint built here gets priority 1. The mode is 1, 2 or 3 from the public
			// Type methods, the only modes for which NodeListConstraint.checkValidity can return
			// true.
			NodeListConstraint tsalignmentconstraint = new NodeListConstraint();
			// The constraint holds a new TSArrayList built from the given list, not the caller's
			// list object itself.
			tsalignmentconstraint.SetNodeList(new TSArrayList(list));
			tsalignmentconstraint.setPriority(1);
			tsalignmentconstraint.SetMode(i);
			// Registering through this call creates the manager on the graph if this is the first
			// constraint.
			TSConstraintManager tsconstraintmanager = GetOrCreateConstraintManager();
			tsconstraintmanager.addConstraint(tsalignmentconstraint);
			return tsalignmentconstraint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstraintManager GetOrCreateConstraintManager()
		{
			TSConstraintManager tsconstraintmanager = GetConstraintManager();
			// Lazily creates a DefaultConstraintManager and stores it under the same graph key
			// that GetConstraintManager reads.
			if (tsconstraintmanager == null)
			{
				tsconstraintmanager = new DefaultConstraintManager();
				SetConstraintManager(tsconstraintmanager);
			}
			return tsconstraintmanager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Clustering(TSServiceInputData tsserviceinputdata, PrinoVan prinovan)
			: base(tsserviceinputdata, prinovan)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Run()
		{
			// Run does no clustering work itself; it only passes operation code 20 to the base.
			base.SetOperation(20);
		}
 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetQuality(int i)
		{
			GetInputData().setOption(GetGraph(), "clustering:graph:quality", i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeRank(TSNode tsn, int i)
		{
			GetInputData().setOption(tsn, "clustering:node:weight", i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetMinNumberOfClusters(int i)
		{
			GetInputData().setOption(GetGraph(), "clustering:graph:minNumberOfClusters", i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetMaxNumberOfClusters(int i)
		{
			GetInputData().setOption(GetGraph(), "clustering:graph:maxNumberOfClusters", i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetGroupDisconnectedNodes(bool b)
		{
            // The bool passes through an int and back, so the stored option equals b.
            int flag = b ? 1 : 0;
            GetInputData().setOption(GetGraph(), "clustering:graph:groupDisconnectedNodes", (flag > 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsGroupDisconnectedNodes()
		{
            return GetHelper().getOptionAsBoolean(GetInputData(), this.GetGraph(), "clustering:graph:groupDisconnectedNodes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetBalance(double d)
		{
            GetInputData().setOption(GetGraph(), "clustering:graph:balance", (double)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetClusterSizeFactor(double d)
		{
            GetInputData().setOption(GetGraph(), "clustering:graph:clusterSizeFactor", (double)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeIndex(TSEdge tse, int i)
		{
			GetInputData().setOption(tse, "clustering:edge:cost", i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NodeListConstraint AddNodeListConstraintType1(List list)
		{
			// Mode 1; AddNodeListConstraint supplies the shared priority and registration, as it
			// does for modes 2 and 3 below.
			return AddNodeListConstraint(list, 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NodeListConstraint AddNodeListConstraintType2(List list)
		{
			return AddNodeListConstraint(list, 2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NodeListConstraint AddNodeListConstraintType3(List list)
		{
			return AddNodeListConstraint(list, 3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List GetConstraints()
		{
			// Returns a fresh list, so changing it does not change the manager's own list. With no
			// manager the result is empty rather than null.
			TSArrayList tsarraylist = new TSArrayList();
			if (GetConstraintManager() != null)
			{
				tsarraylist.addAll(GetConstraintManager().getConstraints());
			}
			return tsarraylist;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddConstraint(NodeListConstraint tsalignmentconstraint)
		{
			// Unlike RemoveConstraint and ClearConstraints, adding creates the manager when none
			// exists.
			GetOrCreateConstraintManager().addConstraint(tsalignmentconstraint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RemoveConstraint(NodeListConstraint tsalignmentconstraint)
		{
			TSConstraintManager tsconstraintmanager = GetConstraintManager();
			// With no manager there is nothing to remove, and none is created.
			if (tsconstraintmanager != null)
			{
				tsconstraintmanager.removeConstraint(tsalignmentconstraint);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ClearConstraints()
		{
			// Clearing empties an existing manager but does not create one or remove it from the
			// graph options.
			TSConstraintManager tsconstraintmanager = GetConstraintManager();
			if (tsconstraintmanager != null)
			{
				tsconstraintmanager.clear();
			}
		}
	}
}
