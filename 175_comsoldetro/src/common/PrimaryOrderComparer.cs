namespace com.soldetro.common
{
    internal sealed class PrimaryOrderComparer : java.lang.Object, java.util.Comparator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PrimaryOrderComparer()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int compare(object first, object second)
        {
            OrientedSegment firstSegment = (OrientedSegment)first;
            OrientedSegment secondSegment = (OrientedSegment)second;
            int firstOrder = firstSegment.GetReverseNeighbor().GetOrder();
            int secondOrder = secondSegment.GetReverseNeighbor().GetOrder();
            int result;
            bool isLess = firstOrder < secondOrder;
            if (isLess)
            {
                result = -1;
            }
            else
            {
                bool isGreater = firstOrder > secondOrder;
                if (isGreater)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
            }
            return result;
        }

        bool java.util.Comparator.equals(object obj)
        {
            return this.equals(obj);
        }
    }
}
