namespace com.soldetro.common
{
    internal class PositionComparer : java.lang.Object, java.util.Comparator
    {
        internal java.util.Map valueMap;

        internal BendPositionAdjuster layout;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PositionComparer(BendPositionAdjuster layout, java.util.Map valueMap)
        {
            this.layout = layout;
            this.valueMap = valueMap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
        {
            LayoutNode firstNode = (LayoutNode)first;
            LayoutNode secondNode = (LayoutNode)second;
            double firstValue = 0.0;
            double secondValue = 0.0;
            bool firstPlaced = firstNode.IsPlaced();
            if (firstPlaced)
            {
                object storedValue = this.valueMap.get(firstNode);
                bool hasStoredValue = storedValue != null;
                if (hasStoredValue)
                {
                    firstValue = ((java.lang.Double)storedValue).doubleValue();
                }
            }
            else
            {
                bool firstInactive = !firstNode.IsActive();
                if (firstInactive)
                {
                    firstValue = BendPositionAdjuster.GetNodeCoordinate(this.layout, firstNode.GetDrawingNode());
                }
            }
            bool secondPlaced = secondNode.IsPlaced();
            if (secondPlaced)
            {
                object storedValue = this.valueMap.get(secondNode);
                bool hasStoredValue = storedValue != null;
                if (hasStoredValue)
                {
                    secondValue = ((java.lang.Double)storedValue).doubleValue();
                }
            }
            else
            {
                bool secondInactive = !secondNode.IsActive();
                if (secondInactive)
                {
                    secondValue = BendPositionAdjuster.GetNodeCoordinate(this.layout, secondNode.GetDrawingNode());
                }
            }
            bool isLess = firstValue < secondValue;
            int result;
            if (isLess)
            {
                result = -1;
            }
            else
            {
                bool isGreater = firstValue > secondValue;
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
