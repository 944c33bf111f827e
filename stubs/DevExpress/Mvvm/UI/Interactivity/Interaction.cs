// Stands in for DevExpress.Mvvm.UI.Interactivity (Interaction.Behaviors, Behavior, Behavior<T>): behaviours set on
// an element in XAML are kept in its collection and attached to it, so each sees its element.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : Freezable
    {
        private readonly Type _associatedType;

        protected Behavior(Type associatedType)
        {
            _associatedType = associatedType;
        }

        protected Behavior() : this(typeof(DependencyObject))
        {
        }

        public DependencyObject AssociatedObject { get; private set; }

        public bool IsAttached { get { return AssociatedObject != null; } }

        public void Attach(DependencyObject obj)
        {
            if (obj == AssociatedObject) return;
            if (obj != null && !_associatedType.IsInstanceOfType(obj))
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + obj.GetType().Name);
            AssociatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null) return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        public new T AssociatedObject { get { return (T)base.AssociatedObject; } }
    }

    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        private readonly DependencyObject _owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            _owner = owner;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Behavior behavior in e.OldItems) behavior.Detach();
            // Each added behaviour is attached at once, even in the designer, whereas DevExpress
            // leaves behaviours unattached there unless InteractionHelper's BehaviorInDesignMode
            // asks otherwise.
            if (e.NewItems != null)
                foreach (Behavior behavior in e.NewItems) behavior.Attach(_owner);
            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            foreach (var behavior in this) behavior.Detach();
            base.ClearItems();
        }
    }

    public static class Interaction
    {
        private static readonly DependencyPropertyKey BehaviorsPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static readonly DependencyProperty BehaviorsProperty = BehaviorsPropertyKey.DependencyProperty;

        public static BehaviorCollection GetBehaviors(DependencyObject d)
        {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(d);
                d.SetValue(BehaviorsPropertyKey, behaviors);
            }
            return behaviors;
        }
    }
}
