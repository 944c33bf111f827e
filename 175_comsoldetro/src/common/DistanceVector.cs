/*
 * Holds a fixed-length array of doubles and offers element access, element-wise addition and
 * copying, plus queries about which entries are infinite. The side methods map indices 0 to 3 to
 * the bits 8, 2, 4 and 1. GetInfiniteSides, SetInfiniteSides and CountFiniteSides therefore need
 * at least four entries, while the other methods work on any length.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public class DistanceVector : Object
    {
        private double[] values;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DistanceVector(DistanceVector other)
        {
            // Allocates a separate array before CopyFrom, so later changes to either vector do not
            // reach the other.
            values = new double[other.values.Length];
            CopyFrom(other);
        }

        public void AddAt(int i, double d)
        {
            values[i] = values[i] + d;
        }

        public int IndexOfMin()
        {
            double min = double.PositiveInfinity;
            int minIndex = -1;
            int index = 0;
            while (index < values.Length)
            {
                if (values[index] < min)
                {
                    min = values[index];
                    minIndex = index;
                }

                ++index;
            }

            return minIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DistanceVector(int i)
        {
            values = new double[i];
            int index = 0;
            while (index < values.Length)
            {
                values[index] = 0.0;
                ++index;
            }
        }

        public void FillAll(double d)
        {
            int index = 0;
            while (index < values.Length)
            {
                values[index] = d;
                ++index;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInfiniteSides(int l)
        {
            if ((l & 8) == 0)
                SetAt(0, double.PositiveInfinity);
            if ((l & 2) == 0)
                SetAt(1, double.PositiveInfinity);
            if ((l & 4) == 0)
                SetAt(2, double.PositiveInfinity);
            if ((l & 1) != 0)
                return;
            SetAt(3, double.PositiveInfinity);
        }

        public void SetAt(int i, double d)
        {
            values[i] = d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetInfiniteSides()
        {
            int sides = 0;
            if (Double.isInfinite(values[0]))
                sides |= 8;
            if (Double.isInfinite(values[1]))
                sides |= 2;
            if (Double.isInfinite(values[2]))
                sides |= 4;
            if (Double.isInfinite(values[3]))
                sides |= 1;
            return sides;
        }

        public double GetAt(int i)
        {
            return values[i];
        }

        public void AddVector(DistanceVector other)
        {
            int index = 0;
            while (index < values.Length)
            {
                values[index] = values[index] + other.values[index];
                ++index;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOfOnlyFinite()
        {
            int result = -1;
            int index = 0;
            while (index < values.Length && result > -2)
            {
                if (!Double.isInfinite(values[index]))
                {
                    if (result == -1)
                        result = index;
                    else
                        result = -2;
                }

                ++index;
            }

            return result;
        }

        /// <summary>
        /// Replaces each negative entry with the entry at the same index in other. Zero and
        /// positive entries are kept.
        /// </summary>
        public void FillMissingFrom(DistanceVector other)
        {
            int index = 0;
            while (index < values.Length)
            {
                if (values[index] < 0.0)
                    values[index] = other.values[index];
                ++index;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasFiniteSumWith(DistanceVector other)
        {
            bool found = false;
            int index = 0;
            while (index < values.Length)
            {
                if (!Double.isInfinite(values[index] + other.values[index]))
                    found = true;
                ++index;
            }

            return found;
        }

        public void CopyFrom(DistanceVector other)
        {
            int index = 0;
            while (index < values.Length)
            {
                values[index] = other.values[index];
                ++index;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CountFiniteSides()
        {
            return 15 - GetInfiniteSides();
        }
    }
}
