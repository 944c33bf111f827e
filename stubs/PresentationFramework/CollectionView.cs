// Stand-in for WPF's System.Windows.Data.CollectionView (PresentationFramework) under Mono: a view over a
// collection that lists its items in order (179's choice lists); no sorting, grouping or currency.
using System.Collections;

namespace System.Windows.Data
{
    public class CollectionView : IEnumerable
    {
        public CollectionView(IEnumerable collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            SourceCollection = collection;
        }

        public IEnumerable SourceCollection { get; private set; }

        public int Count
        {
            get
            {
                int count = 0;
                foreach (object item in SourceCollection)
                {
                    count++;
                }
                return count;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return SourceCollection.GetEnumerator();
        }
    }
}
