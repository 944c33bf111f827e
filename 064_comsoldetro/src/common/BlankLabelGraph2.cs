/*
 * Supplies an empty data name and leaves everything else to AbstractGraphObject, whose constructor
 * receives the graph unchanged.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;

namespace com.soldetro.common
{
    public class BlankLabelGraph2 : AbstractGraphObject
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BlankLabelGraph2(PrinoVan tsg)
            : base(tsg)
        {
        }

        protected internal override string GetDataName()
        {
            return "";
        }
    }
}
