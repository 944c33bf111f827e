/*
 * Service helper bound to the analysis service name; it turns the name of a missing required
 * option into a numeric error code.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class AnalysisServiceHelper : com.soldetro.service.TSServiceHelper
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnalysisServiceHelper()
			: base(AnalysisServiceName.Instance)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int getNotSpecifiedErrorCode(string str)
        {
			// The two names it recognises are the graph and operation keys also declared in
			// CommonServiceKeys, and they map to 24 and 25. Any other option name throws a
			// TSRuntimeException that names that option.
			if (java.lang.String.instancehelper_equals("all:none:graph", str))
			{
				return 24;
			}
			if (java.lang.String.instancehelper_equals("all:none:operation", str))
			{
				return 25;
			}
			string message = new java.lang.StringBuilder().append("This should never happen.It means that we have to add a new error code, that indicates a missing value for the option named ").append(str).append(".")
				.toString();
			throw new com.soldetro.util.TSRuntimeException(message);
		}
	}
}
