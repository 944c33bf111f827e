// Stands in for DevExpress's templated item collection (TemplatedCollection, TemplatedCollectionWithOwner): it holds
// item containers; given an items source it makes a container per source item (from the item template, else the
// default factory) and maps containers and source items both ways; the owner collection sets each container's owner.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.WindowsUI.Internal;

namespace DevExpress.Mvvm.UI
{
    public interface ISupportItemsSource
    {
        void SetItemsSource(object itemsSource);
    }

    public interface ISupportItemTemplate
    {
        DataTemplate ItemTemplate { get; set; }

        DataTemplateSelector ItemTemplateSelector { get; set; }
    }

    public class TemplatedCollection<T> : ObservableCollection<T>, ISupportItemsSource, ISupportItemTemplate where T : class
    {
        private readonly Func<object, T> _createDefaultContainer;
        private readonly Dictionary<T, object> _itemsByContainer = new Dictionary<T, object>();

        public TemplatedCollection(Func<object, T> createDefaultContainer)
        {
            _createDefaultContainer = createDefaultContainer;
        }

        public DataTemplate ItemTemplate { get; set; }

        public DataTemplateSelector ItemTemplateSelector { get; set; }

        public void SetItemsSource(object itemsSource)
        {
            Clear();
            _itemsByContainer.Clear();
            var source = itemsSource as IEnumerable;
            if (source == null) return;
            foreach (var item in source)
            {
                T container = item as T ?? CreateContainer(item);
                if (!ReferenceEquals(container, item)) _itemsByContainer[container] = item;
                Add(container);
            }
        }

        public object ContainerFromItem(object item)
        {
            if (item == null) return null;
            var container = item as T;
            if (container != null && Contains(container)) return container;
            return _itemsByContainer.FirstOrDefault(p => Equals(p.Value, item)).Key;
        }

        public object ItemFromContainer(T container)
        {
            if (container == null) return null;
            object item;
            return _itemsByContainer.TryGetValue(container, out item) ? item : container;
        }

        private T CreateContainer(object item)
        {
            var template = ItemTemplateSelector != null ? ItemTemplateSelector.SelectTemplate(item, null) : ItemTemplate;
            var fromTemplate = template == null ? null : template.LoadContent() as T;
            if (fromTemplate is FrameworkElement) ((FrameworkElement)(object)fromTemplate).DataContext = item;
            return fromTemplate ?? _createDefaultContainer(item);
        }
    }

    public class TemplatedCollectionWithOwner<T, TOwner> : TemplatedCollection<T> where T : class where TOwner : class
    {
        private readonly TOwner _owner;

        public TemplatedCollectionWithOwner(TOwner owner, Func<object, T> createDefaultContainer) : base(createDefaultContainer)
        {
            _owner = owner;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (var old in e.OldItems.OfType<ISupportOwner<TOwner>>()) old.Owner = null;
            if (e.NewItems != null)
                foreach (var added in e.NewItems.OfType<ISupportOwner<TOwner>>()) added.Owner = _owner;
            base.OnCollectionChanged(e);
        }
    }
}
