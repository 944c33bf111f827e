using System.Runtime.CompilerServices;
using java.lang;

namespace com.soldetro.common
{
    /// <summary>
    /// A row-indexed outline that records the lowest and highest extent at each row, starting at
    /// row start.
    /// </summary>
    public class Profile : Object
    {
        internal int slack;

        internal int start;

        internal int length;

        internal int[] minProfile;

        internal int[] maxProfile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Profile(ScanState state, bool swapped)
        {
            int num = swapped ? 1 : 0;
            // 100000 and -100000 act as sentinels that any real coordinate replaces.
            int min = 100000;
            var max = -100000;
            for (int j = 0; j < state.first; j++)
            {
                int num3;
                if (num != 0)
                {
                    num3 = state.buckets[j].b();
                }
                else
                {
                    num3 = state.buckets[j].a();
                }
                if (num3 > max)
                {
                    max = num3;
                }
                if (num3 < min)
                {
                    min = num3;
                }
            }
            // Example: rows ranging from 2 to 6 give a length of 5.
            length = max - min + 1;
            if (num != 0)
            {
                start = min + state.count;
            }
            else
            {
                start = min + state.second;
            }
            minProfile = new int[length];
            maxProfile = new int[length];
            for (int j = 0; j < length; j++)
            {
                minProfile[j] = 100000;
                maxProfile[j] = -100000;
            }
            for (int j = 0; j < state.first; j++)
            {
                int num4;
                int num5;
                if (num != 0)
                {
                    num4 = state.buckets[j].b() - min;
                    num5 = state.buckets[j].a();
                }
                else
                {
                    num4 = state.buckets[j].a() - min;
                    num5 = state.buckets[j].b();
                }
                if (num5 > maxProfile[num4])
                {
                    maxProfile[num4] = num5;
                }
                if (num5 < minProfile[num4])
                {
                    minProfile[num4] = num5;
                }
            }
            if (num != 0)
            {
                this.slack = state.second;
            }
            else
            {
                this.slack = state.count;
            }
            for (int j = 1; j < length; j++)
            {
                // A row with no samples still holds the sentinels, so it inherits the previous
                // row's minimum and collapses to zero width.
                if (minProfile[j] > maxProfile[j])
                {
                    minProfile[j] = minProfile[j - 1];
                    maxProfile[j] = minProfile[j];
                }
            }
        }

        internal virtual void Halve()
        {
            // Keeps the middle half of the rows. Example: a length of 8 keeps rows 2 to 5, so
            // start grows by 2 and length becomes 4.
            var num = length / 4;
            var num2 = (length + 1) / 2;
            for (int i = 0; i < num2; i++)
            {
                minProfile[i] = minProfile[i + num];
                maxProfile[i] = maxProfile[i + num];
            }
            start += num;
            length = num2;
        }
    }
}
