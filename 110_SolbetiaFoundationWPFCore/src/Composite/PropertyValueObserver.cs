/*
 * Watches a value at a property path on any source by binding it one-way into a private dependency
 * property. Each change pushed by the binding triggers the property-changed callback, which raises
 * ValueChanged. DelegateCommandWrapper relies on this to requery its commands when a monitored
 * path changes.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    internal class PropertyValueObserver : DependencyObject
    {
        private static readonly DependencyProperty ValueProperty;
        public object Value { get { return GetValue(ValueProperty); } }

        public event EventHandler ValueChanged;

        static PropertyValueObserver()
        {
            ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(PropertyValueObserver), new FrameworkPropertyMetadata(null,   OnValueChanged));
        }

        public PropertyValueObserver(object source, string propertyPath)
        {
            Binding binding = new Binding
            {
                Source = source,
                Path = new PropertyPath(propertyPath),
                Mode = BindingMode.OneWay
            };

            // The binding is attached inside the constructor, before a caller can subscribe to
            // ValueChanged, so any change raised while it is being set reaches no handler.
            BindingOperations.SetBinding(this, ValueProperty, binding);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PropertyValueObserver).OnValueChanaged();
        }

        protected virtual void OnValueChanaged()
        {
           if (ValueChanged != null)
           {
               ValueChanged(this, EventArgs.Empty);
           }
        }
    }
}
