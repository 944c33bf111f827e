/*
 * A source–target edge holding one offset. When the source's orientation node is the requested
 * orientation, it adds a pair weight with that offset to the spacing model and returns true.
 * Otherwise it returns false and adds nothing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public partial class SingleOffsetEdge : EndpointPair3
    {
        private double offset;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleOffsetEdge(OrientedSegment source, OrientedSegment target, double d)
            : base(source, target)
        {
            offset = (double)d;
        }

        public virtual double GetOffset()
        {
            return offset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Accepts(SpacingModel model, Orientation orientation)
        {
            int num = 0;
            if (GetSource().GetOrientationNode() == orientation)
            {
                num = 1;
                model.AddPairWeight(GetSource(), GetTarget(), offset);
            }
            return num != 0;
        }
    }
}
