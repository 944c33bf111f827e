/*
 * Returns arr[index], or null when arr is null or index is negative or past the end.
 */
namespace BeldeTia
{
    internal class ArrayHelper<T> where T : class
    {
        public static T SafeGet(T[] arr, int index)
        {
            if (arr==null || arr.Length <= index || index  < 0)
            {
                return null;
            }
            return arr[index];
        }
    }
}
