/*
 * A stable merge sort for object arrays and lists, using natural Comparable order or a Comparator.
 * Each array sort clones the input and calls MergeSort with the clone as source and the original
 * as destination, so the result lands in the caller's array. Each recursion level swaps the source
 * and destination roles. Ranges shorter than 7 are insertion-sorted in place, and halves that are
 * already in order are copied without merging. List sorts copy the list to an array, sort it, then
 * clear the list and add the elements back.
 */
namespace com.soldetro.licensing.util {
public class TSSort : global::java.lang.Object {
    
    /// <summary>
    /// Ranges with fewer elements than this are insertion-sorted instead of split.
    /// </summary>
    private const int INSERTIONSORT_THRESHOLD = 7;
    
    public static void sort(global::java.util.List list) {
        object[] array = list.toArray();
        global::com.soldetro.licensing.util.TSSort.sort(array);
        // The list must support clear and add; its contents are replaced by the same elements in
        // sorted order.
        list.clear();
        for (int i = 0; i < array.Length; i++)
        {
            list.add(array[i]);
        }
    }
    
    public static void sort(global::java.util.List list, global::java.util.Comparator comparator) {
        object[] array = list.toArray();
        global::com.soldetro.licensing.util.TSSort.sort(array, comparator);
        list.clear();
        for (int i = 0; i < array.Length; i++)
        {
            list.add(array[i]);
        }
    }
    
    /// <summary>
    /// Sorts destination over [low, high) using source as scratch space. offset maps destination
    /// indices to the matching positions in source, and it is 0 when called from the public sort
    /// methods.
    /// </summary>
    private static void MergeSort(object[] source, object[] destination, int low, int high, int offset)
    {
        int length = high - low;
        if (length < 7)
        {
            for (int i = low; i < high; i++)
            {
                // Works directly on destination: each element is swapped left while its left
                // neighbour compares greater. Each element must be a System.IComparable, or the
                // cast fails.
                for (int j = i; j > low && global::java.lang.Comparable.__Helper.compareTo((global::System.IComparable)destination[j - 1], destination[j]) > 0; j--)
                {
                    object swap = destination[j];
                    destination[j] = destination[j - 1];
                    destination[j - 1] = swap;
                }
            }
            return;
        }
        // The destination bounds are saved before low and high are shifted by offset into source
        // positions.
        int destinationLow = low;
        int destinationHigh = high;
        low += offset;
        high += offset;
        // Example: low 0 and high 10 give mid 5. The halves [0,5) and [5,10) are sorted
        // recursively with the arrays' roles swapped and offset negated, which leaves the sorted
        // halves in source.
        int mid = (low + high) >> 1;
        global::com.soldetro.licensing.util.TSSort.MergeSort(destination, source, low, mid, -offset);
        global::com.soldetro.licensing.util.TSSort.MergeSort(destination, source, mid, high, -offset);
        // If the left half's last element is not greater than the right half's first, the whole
        // range is already in order and is copied with one arraycopy.
        if (global::java.lang.Comparable.__Helper.compareTo((global::System.IComparable)source[mid - 1], source[mid]) <= 0)
        {
            global::java.lang.System.arraycopy(source, low, destination, destinationLow, length);
        }
        else
        {
            int p = low;
            int q = mid;
            for (int i = destinationLow; i < destinationHigh; i++)
            {
                // Ties take the left element (<= 0), which keeps equal elements in their original
                // order and makes the sort stable. Once one half runs out, the rest comes from the
                // other half.
                if (q >= high || (p < mid && global::java.lang.Comparable.__Helper.compareTo((global::System.IComparable)source[p], source[q]) <= 0))
                {
                    destination[i] = source[p++];
                }
                else
                {
                    destination[i] = source[q++];
                }
            }
        }
    }
    
    /// <summary>
    /// Same algorithm as the overload above, but every comparison goes through comparator.compare
    /// instead of natural ordering.
    /// </summary>
    private static void MergeSort(object[] source, object[] destination, int low, int high, int offset, global::java.util.Comparator comparator)
    {
        int length = high - low;
        if (length < 7)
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
        int mid = (low + high) >> 1;
        global::com.soldetro.licensing.util.TSSort.MergeSort(destination, source, low, mid, -offset, comparator);
        global::com.soldetro.licensing.util.TSSort.MergeSort(destination, source, mid, high, -offset, comparator);
        if (comparator.compare(source[mid - 1], source[mid]) <= 0)
        {
            global::java.lang.System.arraycopy(source, low, destination, destinationLow, length);
        }
        else
        {
            int p = low;
            int q = mid;
            for (int i = destinationLow; i < destinationHigh; i++)
            {
                if (q >= high || (p < mid && comparator.compare(source[p], source[q]) <= 0))
                {
                    destination[i] = source[p++];
                }
                else
                {
                    destination[i] = source[q++];
                }
            }
        }
    }
    
    public static void sort(object[] array) {
        // The clone is shallow: it copies the slots but shares the elements. An array shorter than
        // 7 is insertion-sorted directly and the clone is never read.
        object[] copy = (object[])array.Clone();
        global::com.soldetro.licensing.util.TSSort.MergeSort(copy, array, 0, array.Length, 0);
    }
    
    public static void sort(object[] array, global::java.util.Comparator comparator) {
        object[] copy = (object[])array.Clone();
        global::com.soldetro.licensing.util.TSSort.MergeSort(copy, array, 0, array.Length, 0, comparator);
    }
    
    private TSSort() {
    }

}

}
