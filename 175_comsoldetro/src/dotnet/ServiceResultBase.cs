/*
 * Base for result wrappers. It keeps the service output data and stamps it with the analysis
 * service name during construction, so a null argument throws in the constructor.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class ServiceResultBase : java.lang.Object
	{
		private com.soldetro.service.TSServiceOutputData outputData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceResultBase(com.soldetro.service.TSServiceOutputData tssod)
		{
			this.outputData = tssod;
			this.outputData.setServiceName(AnalysisServiceName.Instance);
		}

		public virtual com.soldetro.service.TSServiceOutputData GetOutputData()
		{
			return this.outputData;
		}
	}
}
