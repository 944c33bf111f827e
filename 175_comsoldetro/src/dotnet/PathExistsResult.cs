/*
 * Reads path-exists output from service output data: a boolean flag and an edge list, both stored
 * as global options with a null owner under pathExistsTest keys.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class PathExistsResult : ServiceResultBase
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PathExistsResult(com.soldetro.service.TSServiceOutputData tssod)
			: base(tssod)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool PathExists()
		{
			return this.GetOutputData().getValueAsBoolean(null, "pathExistsTest:none:pathExists");
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.util.List EdgeList()
		{
			// The stored value is cast to java.util.List, so whatever sits under the edge list key
			// must be one.
			return (java.util.List)this.GetOutputData().getValue(null, "pathExistsTest:none:edgeList");
		}
	}
}
