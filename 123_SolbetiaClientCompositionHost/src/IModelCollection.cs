/*
 * Observable collection of models whose Add creates the new item itself rather than taking one.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Solbetia.Client.CompositionHost
{
    public interface IModelCollection<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        T Add();

        void Remove(T item);

        T this[int index] { get; }
    }

}
