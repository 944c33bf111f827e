/*
 * Base for analysis service wrappers. It keeps a service input data object, the graph stored in
 * that data under the graph key, and an AnalysisServiceHelper for typed option reads. Both
 * constructors run a license check, store the input data and stamp it with the analysis service
 * name. One of them also writes a given graph into the data, and the other reads the graph back
 * out. Subclasses such as RootCauseService read and write their own options through GetInputData
 * and GetHelper, and they set their operation code in Run.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class GraphServiceBase : java.lang.Object
	{
		private com.soldetro.service.TSServiceInputData inputData;

		private com.soldetro.graph.PrinoVan graph;

		private com.soldetro.service.TSServiceHelper helper;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetGraph(com.soldetro.graph.PrinoVan tsg)
		{
			this.graph = tsg;
			// The graph is written as a global option with a null owner. inputData must already be
			// set at this point, which is why the constructor assigns it before calling this
			// method.
			this.inputData.setOption(null, "all:none:graph", this.graph);
		}

		protected internal virtual com.soldetro.service.TSServiceHelper GetHelper()
		{
			return this.helper;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphServiceBase(com.soldetro.service.TSServiceInputData tssid, com.soldetro.graph.PrinoVan tsg)
		{
			this.helper = new AnalysisServiceHelper();
			// The license check runs before any input data is stored.
			com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.TSLN_BASE);
			this.inputData = tssid;
			this.inputData.setServiceName(AnalysisServiceName.Instance);
			this.SetGraph(tsg);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphServiceBase(com.soldetro.service.TSServiceInputData tssid)
		{
			this.helper = new AnalysisServiceHelper();
			com.soldetro.licensing.TSILicenseManager.checkLicenseException(com.soldetro.util.TSInternalFeatures.TSLN_BASE);
			this.inputData = tssid;
			// Whatever is stored under the graph key must be a PrinoVan, or this cast throws.
			this.graph = (com.soldetro.graph.PrinoVan)this.inputData.getValue(null, "all:none:graph");
			this.inputData.setServiceName(AnalysisServiceName.Instance);
		}

		public virtual com.soldetro.graph.PrinoVan GetGraph()
		{
			return this.graph;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void SetOperation(int i)
		{
			this.inputData.setOption(null, "all:none:operation", i);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetOperation()
		{
			// The value is read through the helper rather than straight from inputData, so it
			// comes back as an int.
			return ((com.soldetro.util.option.TSOptionHelper)this.GetHelper()).getOptionAsInteger(this.inputData, null, "all:none:operation");
		}

		public virtual void Run()
		{
		}

		public virtual com.soldetro.service.TSServiceInputData GetInputData()
		{
			return this.inputData;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetInputData(com.soldetro.service.TSServiceInputData tssid)
		{
			// This replaces the data but leaves the cached graph field alone. GetGraph keeps
			// returning the previous graph until SetGraph is called, and SetGraph also writes that
			// graph into the new data.
			this.inputData = tssid;
			this.inputData.setServiceName(AnalysisServiceName.Instance);
		}
	}
}
