/*
 * Holds a source and target LayoutNode4 as plain fields open to code in the same assembly.
 */
using System;
namespace com.soldetro.common
{
    internal class EndpointPair2 : java.lang.Object
    {
        internal LayoutNode4 source;

        internal LayoutNode4 target;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal EndpointPair2()
        {
        }
    }
}
