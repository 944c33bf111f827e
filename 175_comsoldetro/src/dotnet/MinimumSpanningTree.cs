using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util.option;
using IKVM.Attributes;

namespace com.soldetro.dotnet
{
	/// <summary>
	///  A minimum spanning tree service.
	///  </summary>
	[SourceFile(null), Implements(new string[] {
	"com.soldetro.dotnet.IEdgeIndexMap"
	})]
	public class MinimumSpanningTree : GraphServiceBase, IEdgeIndexMap
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinimumSpanningTree(TSServiceInputData tsserviceinputdata)
            : base(tsserviceinputdata)
        {
        }

		/// <summary>
		///  Returns the cost of the given edge.
		///  </summary>
		///  <param name="tse">
		///  Edge whose cost is returned.
		///  </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetEdgeIndex(TSEdge tse)
		{
			// The edge cost is kept as a per-edge option in the input data, not in this object, so
			// it stays in place for the run and for other readers of the same data.
			return GetHelper().getOptionAsInteger(GetInputData(), tse, "minimumSpanningTree:edge:cost");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinimumSpanningTree(TSServiceInputData tsserviceinputdata, PrinoVan prinovan)
			: base(tsserviceinputdata, prinovan)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public override void Run()
		{
			// Run only picks the operation code for the base class; the costs must already be
			// stored in the input data.
			SetOperation(16);
		}

		/// <summary>
		///  Sets the cost of the given edge.
		///  </summary>
		///  <param name="tse">
		///  Edge whose cost is set.
		///  </param>
		///  <param name="cost">
		///  The new cost.
		///  </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeIndex(TSEdge tse, int cost)
		{
            // Stores the cost on the edge under the same key that GetEdgeIndex reads back.
            GetInputData().setOption(tse, "minimumSpanningTree:edge:cost", cost);
		}
	}
}
