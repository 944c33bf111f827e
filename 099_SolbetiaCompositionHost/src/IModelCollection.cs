/*
 * Indexable, observable model collection whose Add creates and returns a new item and which
 * reports collection changes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Solbetia.CompositionHost
{
    public interface IModelCollection<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        T Add();

        void Remove(T item);

        T this[int index] { get; }
    }
}
