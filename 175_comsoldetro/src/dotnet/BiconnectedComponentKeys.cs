/*
 * Holds the option key strings for biconnected-component results: the component list and the
 * articulation node list, both in the none scope.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    public class BiconnectedComponentKeys : java.lang.Object
	{
		public const string ComponentList = "biconnectedComponents:none:componentList";

		public const string ArticulationNodeList = "biconnectedComponents:none:articulationNodeList";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BiconnectedComponentKeys()
		{
		}
	}
}
