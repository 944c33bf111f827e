/*
 * Orders geometric objects by the start coordinate that the owning SweepLine2 reports for each, so
 * they can be sorted anywhere a java.util.Comparator is accepted. compare casts both arguments to
 * TSGeometricObject, so an argument of another type throws InvalidCastException. It asks owner for
 * both coordinates on every call. equals passes to the base Java object equality.
 */
using System;
namespace com.soldetro.common
{
    internal class GeometricObjectComparator : global::java.lang.Object, global::java.util.Comparator
    {
        internal global::com.soldetro.common.SweepLine2 owner;
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal GeometricObjectComparator(global::com.soldetro.common.SweepLine2 sweepLine)
        {
            owner = sweepLine;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int compare(object first, object second)
        {
            global::com.soldetro.drawing.TSGeometricObject firstObject = (global::com.soldetro.drawing.TSGeometricObject)first;
            global::com.soldetro.drawing.TSGeometricObject secondObject = (global::com.soldetro.drawing.TSGeometricObject)second;
            double firstCoordinate;
            firstCoordinate = ((double)owner.GetStartCoordinate(firstObject));
            double secondCoordinate;
            secondCoordinate = ((double)owner.GetStartCoordinate(secondObject));
            // Only a strictly smaller or larger coordinate gives -1 or 1. Equal coordinates return
            // 0, and so does any pair involving NaN, since both tests are then false; no second
            // key breaks the tie.
            if (firstCoordinate < secondCoordinate)
            {
                return -1;
            }

            if (firstCoordinate > secondCoordinate)
            {
                return 1;
            }

            return 0;
        }

        bool global::java.util.Comparator.equals(object other)
        {
            return global::java.lang.Object.instancehelper_equals(this, other);
        }
    }
}
