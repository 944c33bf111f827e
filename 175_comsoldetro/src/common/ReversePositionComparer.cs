namespace com.soldetro.common
{
    internal sealed class ReversePositionComparer : java.lang.Object, java.util.Comparator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ReversePositionComparer()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int compare(object first, object second)
        {
            int firstOrder = ((OrientedSegment)first).GetOrder();
            int secondOrder = ((OrientedSegment)second).GetOrder();
            int result;
            bool differs = firstOrder != secondOrder;
            if (differs)
            {
                bool isGreater = firstOrder > secondOrder;
                if (isGreater)
                {
                    result = -1;
                }
                else
                {
                    result = 1;
                }
            }
            else
            {
                result = 0;
            }
            return result;
        }

        bool java.util.Comparator.equals(object obj)
        {
            return this.equals(obj);
        }
    }
}
