/*
 * Decides whether a graph is acyclic by running TopologicalSortAlgorithm on it and copying the
 * outcome into an AcyclicityResult. The owner must be a GraphNetwork and the parent owner an
 * AcyclicityResult. Prepare marks the result acyclic. Compute builds temporary sort settings and
 * an AcyclicCheck, runs the sort, then clears both.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.graph;
using com.soldetro.util;
using com.soldetro.licensing;

namespace com.soldetro.common
{
	public class TopologicalSortAlgorithm2 : GraphProcessor
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TopologicalSortAlgorithm2()
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int GetStatus()
		{
			// Returns 1 when there is no owner, 3 when there is an owner but no parent owner, and
			// 0 when both are set. The owner is checked first, so if both are missing the result
			// is 1.
			int num = 0;
			AlgorithmData algorithmData = this.GetOwner();
			AlgorithmData algorithmData2 = this.GetParentOwner();
			if (algorithmData == null)
			{
				num = 1;
			}
			else if (algorithmData2 == null)
			{
				num = 3;
			}
			return num;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Prepare()
		{
			AcyclicityResult acyclicityResult = (AcyclicityResult)this.GetParentOwner();
			acyclicityResult.SetAcyclic(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int Compute()
		{
			GraphNetwork graphNetwork = (GraphNetwork)this.GetOwner();
			PrinoVan prinovan = graphNetwork.GetGraph();
			TopologicalSortAlgorithm topologicalSortAlgorithm = new TopologicalSortAlgorithm();
			TopologicalOrderSettings topologicalOrderSettings = new TopologicalOrderSettings(prinovan);
			AcyclicCheck acyclicCheck = new AcyclicCheck(prinovan.numberOfNodes());
			topologicalSortAlgorithm.SetOwner(topologicalOrderSettings);
			topologicalSortAlgorithm.SetParentOwner(acyclicCheck);
			int num = topologicalSortAlgorithm.Run();
			topologicalOrderSettings.Clear();
			// Any nonzero return code from the sort is replaced by 99 and printed, yet the acyclic
			// flag is still copied below.
			if (num != 0)
			{
				num = 99;
				TSSystem.println(new java.lang.StringBuilder().append("Error in Top Sort. Return code = ").append(num).toString(), 1);
			}
			AcyclicityResult acyclicityResult = (AcyclicityResult)this.GetParentOwner();
			// The result is initialized with the graph before its flag is written, and the check
			// is cleared only after its flag has been read.
			acyclicityResult.Initialize(graphNetwork.GetGraph());
			acyclicityResult.SetAcyclic(acyclicCheck.IsAcyclic());
			acyclicCheck.Clear();
			return num;
		}

		protected internal override void Finish()
		{
		}
	}
}
