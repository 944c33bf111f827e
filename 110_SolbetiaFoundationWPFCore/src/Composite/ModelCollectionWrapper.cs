/*
 * Shows a collection of models as a read-only list of view models, one per model, in the same
 * order. The constructor creates a view model for each model. If the source raises change
 * notifications, the wrapper listens through CollectionChangedEventManager and replays each change
 * by index onto an inner ObservableCollection. The inner list's own events are passed on as this
 * class's CollectionChanged, so listeners see view models rather than models. Every mutating
 * member throws NotSupportedException, so changes must be made to the model collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    /// <summary>
    /// CreateViewModel expects TViewModel to derive from ViewModelBase&lt;TModel&gt;.
    /// </summary>
    public class ModelCollectionWrapper<TViewModel, TModel> : IList<TViewModel>, IWeakEventListener, INotifyCollectionChanged
        where TViewModel : class, new()
        where TModel : class
    {
        private ObservableCollection<TViewModel> _innerList;
        private IServiceResolver _serviceResolver;
        /// <summary>
        /// Kept so that a Reset can rebuild from the source's current contents.
        /// </summary>
        private IEnumerable<TModel> _collection;

        public ModelCollectionWrapper(IServiceResolver serviceResolver, IEnumerable<TModel> collection)
        {
            _serviceResolver = serviceResolver;
            _innerList = new ObservableCollection<TViewModel>();
            _collection = collection;

            InitializeCollection(collection);
            // Subscribing after the initial fill means building the list raises no
            // CollectionChanged on the wrapper.
            _innerList.CollectionChanged += (sender, e) => RaiseCollectionChanged(e);
        }

        private void InitializeCollection(IEnumerable<TModel> collection)
        {
            foreach (var model in collection)
            {
                _innerList.Add(CreateViewModel(model));
            }

            var observable = collection as INotifyCollectionChanged;
            if (observable != null)
            {
                // The manager holds the wrapper weakly, so the source collection alone does not
                // keep the wrapper alive.
                CollectionChangedEventManager.AddListener(observable, this);
            }
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedEventManager))
            {
                var args = e as NotifyCollectionChangedEventArgs;
                if (args != null)
                {
                    UpdateCollection(args);
                }
            }

            // Returns true for every call. Events from other managers are ignored.
            return true;
        }

        private TViewModel CreateViewModel(TModel model)
        {
            // Built with the parameterless constructor, then given its model through
            // InitializeModel.
            var viewModel = new TViewModel();
            (viewModel as ViewModelBase<TModel>).InitializeModel(model);

            return viewModel;
        }

        private void UpdateCollection(NotifyCollectionChangedEventArgs args)
        {
            // Each case works by index to keep view models at the same positions as their models.
            // For example, an Add of two models at index 3 inserts view models at 3 and 4.
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    OnItemsAdded(args.NewItems, args.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnItemsRemoved(args.OldItems, args.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // A Replace is handled as removing the old items at their index and then
                    // inserting the new ones.
                    OnItemsRemoved(args.OldItems, args.OldStartingIndex);
                    OnItemsAdded(args.NewItems, args.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Move:
                    {
                        var moved = new List<TViewModel>();
                        // Removing OldItems.Count times at the same index works because each
                        // removal shifts the next item into that slot. Moving one item from 0 to 2
                        // in [a,b,c] gives [b,c] and then [b,c,a].
                        for (int i = 0; i < args.OldItems.Count; i++)
                        {
                            moved.Add(_innerList[args.OldStartingIndex]);
                            _innerList.RemoveAt(args.OldStartingIndex);
                        }
                        for (int i = 0; i < moved.Count; i++)
                        {
                            _innerList.Insert(args.NewStartingIndex + i, moved[i]);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // The old view models are discarded and new ones built from the source, so
                    // listeners get a Reset followed by one Add per model.
                    _innerList.Clear();
                    foreach (var model in _collection)
                    {
                        _innerList.Add(CreateViewModel(model));
                    }
                    break;
            }

            // Listeners receive the inner list's own notifications, which name the view models.
        }

        private void OnItemsAdded(IList list, int startingIndex)
        {
            var insertIndex = startingIndex;
            // The foreach casts each item to TModel, so an item of another type throws
            // InvalidCastException.
            foreach (TModel item in list)
            {
                var vm = CreateViewModel(item);
                _innerList.Insert(insertIndex, vm);
                insertIndex++;
            }
        }

        private void OnItemsRemoved(IList list, int startingIndex)
        {
            // The item value is not used. The loop only sets how many removals happen at the same
            // index as later items shift down.
            foreach (TModel item in list)
            {
                _innerList.RemoveAt(startingIndex);
            }
        }

        #region IList<TViewModel> Members

        public int IndexOf(TViewModel item)
        {
            return _innerList.IndexOf(item);
        }

        public void Insert(int index, TViewModel item)
        {
            // Insert, RemoveAt, the indexer setter, Add, Clear and Remove all throw, so the list
            // only changes through the model source.
            throw new NotSupportedException("ModelObservableCollectionView doesn't support adding items directly to it. Add items from the collection in the model.");
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException("ModelObservableCollectionView doesn't support removing items directly from it. Remove items from the collection in the model.");
        }

        public TViewModel this[int index]
        {
            get
            {
                return _innerList[index];
            }
            set
            {
                throw new NotSupportedException("ModelObservableCollectionView doesn't support setting items.");
            }
        }

        #endregion

        #region ICollection<TViewModel> Members

        public void Add(TViewModel item)
        {
            throw new NotSupportedException("ModelObservableCollectionView doesn't support adding items directly to it. Add items to the collection in the model.");
        }

        public void Clear()
        {
            throw new NotSupportedException("ModelObservableCollectionView doesn't support clearing items directly. Clear items from the collection in the model.");
        }

        public bool Contains(TViewModel item)
        {
            return _innerList.Contains(item);
        }

        public void CopyTo(TViewModel[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _innerList.Count; }
        }

        public bool IsReadOnly
        {
            // Reports read-only, matching the members that throw.
            get { return true; }
        }

        public bool Remove(TViewModel item)
        {
            throw new NotSupportedException("ModelObservableCollectionView doesn't support removing items directly from it. Remove items from the collection in the model.");
        }

        #endregion

        #region IEnumerable<TViewModel> Members

        public IEnumerator<TViewModel> GetEnumerator()
        {
            // Enumerates the inner list directly. Its enumerator fails if the source changes
            // during enumeration.
            return _innerList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion

        #region INotifyCollectionChanged Members

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        /// <summary>
        /// Raised with the wrapper as sender and the inner list's arguments unchanged.
        /// </summary>
        protected virtual void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, args);
            }
        }
        #endregion
    }
}
