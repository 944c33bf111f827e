/*
 * Graph-level object that adds nothing to AbstractGraphObject except an empty string as its data
 * name.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    public class DefaultGraphState : AbstractGraphObject
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultGraphState(global::com.soldetro.graph.PrinoVan tsg)
            : base(tsg)
        {
        }

        protected internal override string GetDataName()
        {
            return "";
        }
    }
}
