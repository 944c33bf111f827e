/*
 * Stable sorting for object arrays and lists, by natural order or by a Comparator. The list
 * overloads copy the list into an array, sort the array and write the result back, all while
 * holding the list's lock. The array overloads clone the array as scratch space and run a top-down
 * merge sort that swaps the roles of clone and original at each level and finishes short runs with
 * insertion sort.
 */
namespace com.soldetro.util
{
    public class TSSort : java.lang.Object
    {
        /// <summary>
        /// Runs shorter than 7 elements are insertion-sorted in place: a run of 6 is sorted that
        /// way, while a run of 7 is split into 3 and 4.
        /// </summary>
        private const int InsertionSortThreshold = 7;

        public static void sort(java.util.List l, java.util.Comparator c)
        {
            // Null lists and lists with fewer than two elements are left untouched.
            if (l != null && l.size() > 1)
            {
                // Locks the list object for the copy, the sort and the write-back, so other code
                // locking the same list waits for the whole operation.
                lock (l)
                {
                    object[] array = l.toArray();
                    sort(array, c);
                    copySortResults(l, array);
                }
            }
        }

        public static void sort(java.util.List l)
        {
            if (l != null && l.size() > 1)
            {
                lock (l)
                {
                    object[] array = l.toArray();
                    sort(array);
                    copySortResults(l, array);
                }
            }
        }

        /// <summary>
        /// Elements must implement IComparable; the first element's compareTo decides the order.
        /// </summary>
        private static int CompareNatural(object first, object second)
        {
            return java.lang.Comparable.__Helper.compareTo((global::System.IComparable)first, second);
        }

        /// <summary>
        /// Sorts destination[low, high) using source[low + offset, high + offset), which must hold
        /// the same elements, as scratch. Each level sorts the halves into source by swapping the
        /// arrays and negating offset, then merges them back into destination. Every caller here
        /// starts with offset 0, so the offset stays 0 and both arrays share indices.
        /// </summary>
        private static void MergeSort(object[] source, object[] destination, int low, int high, int offset)
        {
            int length = high - low;
            if (length < InsertionSortThreshold)
            {
                for (int i = low; i < high; i++)
                {
                    for (int j = i; j > low && CompareNatural(destination[j - 1], destination[j]) > 0; j--)
                    {
                        object swap = destination[j];
                        destination[j] = destination[j - 1];
                        destination[j - 1] = swap;
                    }
                }
                return;
            }
            int destinationLow = low;
            int destinationHigh = high;
            low += offset;
            high += offset;
            int middle = (low + high) >> 1;
            MergeSort(destination, source, low, middle, -offset);
            MergeSort(destination, source, middle, high, -offset);
            // If the left half's last element is not greater than the right half's first, the
            // halves are already in order and are copied in one block.
            if (CompareNatural(source[middle - 1], source[middle]) <= 0)
            {
                java.lang.System.arraycopy(source, low, destination, destinationLow, length);
                return;
            }
            int left = low;
            int right = middle;
            for (int i = destinationLow; i < destinationHigh; i++)
            {
                // On ties the left element goes first, which keeps equal elements in their
                // original order. For example, merging [1, 4] and [2, 4] takes 1 from the left, 2
                // from the right, 4 from the left and then 4 from the right.
                if (right >= high || left < middle && CompareNatural(source[left], source[right]) <= 0)
                {
                    destination[i] = source[left++];
                }
                else
                {
                    destination[i] = source[right++];
                }
            }
        }

        /// <summary>
        /// Same merge sort as above, with the comparator in place of natural ordering.
        /// </summary>
        private static void MergeSort(object[] source, object[] destination, int low, int high, int offset, java.util.Comparator comparator)
        {
            int length = high - low;
            if (length < InsertionSortThreshold)
            {
                for (int i = low; i < high; i++)
                {
                    for (int j = i; j > low && comparator.compare(destination[j - 1], destination[j]) > 0; j--)
                    {
                        object swap = destination[j];
                        destination[j] = destination[j - 1];
                        destination[j - 1] = swap;
                    }
                }
                return;
            }
            int destinationLow = low;
            int destinationHigh = high;
            low += offset;
            high += offset;
            int middle = (low + high) >> 1;
            MergeSort(destination, source, low, middle, -offset, comparator);
            MergeSort(destination, source, middle, high, -offset, comparator);
            if (comparator.compare(source[middle - 1], source[middle]) <= 0)
            {
                java.lang.System.arraycopy(source, low, destination, destinationLow, length);
                return;
            }
            int left = low;
            int right = middle;
            for (int i = destinationLow; i < destinationHigh; i++)
            {
                if (right >= high || left < middle && comparator.compare(source[left], source[right]) <= 0)
                {
                    destination[i] = source[left++];
                }
                else
                {
                    destination[i] = source[right++];
                }
            }
        }

        /// <summary>
        /// Writes the sorted array back into the list. IObjectList lists take the whole array at
        /// once, lists without random access are cleared and refilled in order, and random-access
        /// lists are overwritten by index, which needs the array to have the list's size.
        /// </summary>
        protected internal static void copySortResults(java.util.List l, object[] objarr)
        {
            if (l is com.soldetro.common.IObjectList)
            {
                ((com.soldetro.common.IObjectList)l).assignFromArray(objarr);
            }
            else if (!(l is java.util.RandomAccess))
            {
                l.clear();
                for (int i = 0; i < objarr.Length; i++)
                {
                    l.add(objarr[i]);
                }
            }
            else
            {
                for (int i = 0; i < objarr.Length; i++)
                {
                    l.set(i, objarr[i]);
                }
            }
        }

        /// <summary>
        /// The clone supplies the scratch array, and the sorted result lands in objarr itself; an
        /// empty array passes through the insertion branch unchanged.
        /// </summary>
        public static void sort(object[] objarr)
        {
            object[] copy = (object[])objarr.Clone();
            MergeSort(copy, objarr, 0, objarr.Length, 0);
        }

        public static void sort(object[] objarr, java.util.Comparator c)
        {
            object[] copy = (object[])objarr.Clone();
            MergeSort(copy, objarr, 0, objarr.Length, 0, c);
        }

        private TSSort()
        {
        }
    }
}
