namespace ElterixAPI
{
    using System.Collections;

    public partial class Collection
    {
        /// <summary>
        /// The element at the given position, in the collection's order; null past the end.
        /// </summary>
        public object GetItem(int index)
        {
            IEnumerator enumerator = GetEnumerator();
            try
            {
                for (int i = 0; enumerator.MoveNext(); i++)
                {
                    if (i == index)
                    {
                        return enumerator.Current;
                    }
                }
                return null;
            }
            finally
            {
                (enumerator as System.IDisposable)?.Dispose();
            }
        }
    }
}
