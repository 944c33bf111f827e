/*
 * Declares the graph and operation option keys shared by analysis services. GraphServiceBase and
 * AnalysisServiceHelper use these same strings.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class CommonServiceKeys : java.lang.Object
	{
		public const string GraphKey = "all:none:graph";

		public const string OperationKey = "all:none:operation";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommonServiceKeys()
		{
		}
	}
}
