/*
 * Summarizes a ScanState's buckets as a band along one coordinate. Without the flag the band runs
 * along columns and stores row bounds; with it, along rows, storing column bounds. For each
 * position it keeps the min and max of the other coordinate, starting at start, with slack taken
 * from the state's remaining offset. ConstraintAligner compares these bands, and Halve trims one
 * to its middle half.
 */
using System.Runtime.CompilerServices;
using java.lang;

namespace com.soldetro.common
{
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
            int swappedFlag = swapped ? 1 : 0;
            // These sentinels mark positions no bucket has reached yet.
            int min = 100000;
            var max = -100000;
            for (int j = 0; j < state.first; j++)
            {
                int row;
                if (swappedFlag != 0)
                {
                    row = state.buckets[j].GetRow();
                }
                else
                {
                    row = state.buckets[j].GetColumn();
                }
                if (row > max)
                {
                    max = row;
                }
                if (row < min)
                {
                    min = row;
                }
            }
            // Buckets at columns 3 to 6 give length 4. With no buckets (state.first 0), length is
            // negative and the array allocation below throws.
            length = max - min + 1;
            if (swappedFlag != 0)
            {
                // start and slack take opposite offsets: with the flag, start adds count and slack
                // is second, and without it the reverse.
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
                int rowIndex;
                int value;
                if (swappedFlag != 0)
                {
                    rowIndex = state.buckets[j].GetRow() - min;
                    value = state.buckets[j].GetColumn();
                }
                else
                {
                    rowIndex = state.buckets[j].GetColumn() - min;
                    value = state.buckets[j].GetRow();
                }
                if (value > maxProfile[rowIndex])
                {
                    maxProfile[rowIndex] = value;
                }
                if (value < minProfile[rowIndex])
                {
                    minProfile[rowIndex] = value;
                }
            }
            if (swappedFlag != 0)
            {
                this.slack = state.second;
            }
            else
            {
                this.slack = state.count;
            }
            // A position no bucket reached still has min above max, so both bounds are set to the
            // previous position's min. Position 0 always holds the bucket with the minimum
            // coordinate.
            for (int j = 1; j < length; j++)
            {
                if (minProfile[j] > maxProfile[j])
                {
                    minProfile[j] = minProfile[j - 1];
                    maxProfile[j] = minProfile[j];
                }
            }
        }

        /// <summary>
        /// Keeps the middle of the band: length 8 skips 2 and keeps 4, moving positions 2 to 5 down
        /// to 0 to 3 and adding 2 to start. The arrays keep their size, and entries past the new
        /// length are left as they were.
        /// </summary>
        internal virtual void Halve()
        {
            var skipped = length / 4;
            var kept = (length + 1) / 2;
            for (int i = 0; i < kept; i++)
            {
                minProfile[i] = minProfile[i + skipped];
                maxProfile[i] = maxProfile[i + skipped];
            }
            start += skipped;
            length = kept;
        }
    }
}
