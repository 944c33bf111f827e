/*
 * Prism delegate commands, one generic and one parameterless, that re-raise CanExecuteChanged when
 * watched properties change, so bound controls query CanExecute again. A property can be watched
 * by path, through a PropertyValueObserver binding that works with any bindable source. It can
 * also be watched by property expression, through the weak PropertyChangedEventManager, so the
 * source holds no strong reference to the command. Both MonitorProperty overloads return the
 * command itself so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.Commands;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    public class DelegateCommandWrapper<T> : DelegateCommand<T>, IDelegateCommandWrapper, IWeakEventListener
    {
        /// <summary>
        /// Holds every observer created by MonitorProperty, keeping them referenced for as long as
        /// the command is. The list is created on first use.
        /// </summary>
        private List<PropertyValueObserver> _dpValues;

        public DelegateCommandWrapper(Action<T> executeMethod) 
            : base(executeMethod)
        {
        }

        public DelegateCommandWrapper(Action<T> executeMethod, Func<T, bool> canExecuteMethod) 
            : base(executeMethod, canExecuteMethod)
        {
        }

        public IDelegateCommandWrapper MonitorProperty(object source, string propertyPath)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (string.IsNullOrWhiteSpace(propertyPath))
            {
                throw new ArgumentNullException("propertyName");
            }

            if (_dpValues == null)
            {
                _dpValues = new List<PropertyValueObserver>();
            }

            // The observer's one-way binding raises ValueChanged when the value at the path
            // changes, and that event reaches DependencyPropertyValueChanged.
            var observer = new PropertyValueObserver(source, propertyPath);
            observer.ValueChanged += DependencyPropertyValueChanged;

            _dpValues.Add(observer);

            return this;
        }

        private void DependencyPropertyValueChanged(object sender, EventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public IDelegateCommandWrapper MonitorProperty<TProperty>(System.ComponentModel.INotifyPropertyChanged propertyChanged, Expression<Func<TProperty>> propertyExpression)
        {
            if (propertyChanged == null)
            {
                throw new ArgumentNullException("propertyChanged");
            }

            // Example: MonitorProperty(vm, () => vm.Name) registers only for "Name", so
            // PropertyChanged notifications for other properties of vm are ignored.
            var propertyName = PropertyNameHelper.GetPropertyName(propertyExpression);
            // The manager keeps only a weak reference to this command and calls ReceiveWeakEvent
            // when a matching PropertyChanged event is raised.
            PropertyChangedEventManager.AddListener(propertyChanged, this, propertyName);

            return this;
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Returning true tells the weak event manager the event was handled; events from any
            // other manager type are reported as not handled.
            if (managerType == typeof(PropertyChangedEventManager))
            {
                this.RaiseCanExecuteChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Explicit implementation that forwards to the base DelegateCommand method, so callers
        /// that hold only the interface can force a requery.
        /// </summary>
        void IDelegateCommandWrapper.RaiseCanExecuteChanged()
        {
            RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// Parameterless counterpart of the generic wrapper above, with the same monitoring behaviour
    /// built on DelegateCommand.
    /// </summary>
    public class DelegateCommandWrapper : DelegateCommand, IDelegateCommandWrapper, IWeakEventListener
    {
        private List<PropertyValueObserver> _dpValues;

        public DelegateCommandWrapper(Action executeMethod) 
            : base(executeMethod)
        {
        }

        public DelegateCommandWrapper(Action executeMethod, Func<bool> canExecuteMethod) 
            : base(executeMethod, canExecuteMethod)
        {
        }

        public IDelegateCommandWrapper MonitorProperty(object source, string propertyPath)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (string.IsNullOrWhiteSpace(propertyPath))
            {
                throw new ArgumentNullException("propertyName");
            }

            if (_dpValues == null)
            {
                _dpValues = new List<PropertyValueObserver>();
            }

            var observer = new PropertyValueObserver(source, propertyPath);
            observer.ValueChanged += DependencyPropertyValueChanged;

            _dpValues.Add(observer);

            return this;
        }

        private void DependencyPropertyValueChanged(object sender, EventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public IDelegateCommandWrapper MonitorProperty<T>(INotifyPropertyChanged propertyChanged, Expression<Func<T>> propertyExpression)
        {
            if (propertyChanged == null)
            {
                throw new ArgumentNullException("propertyChanged");
            }

            var propertyName = PropertyNameHelper.GetPropertyName(propertyExpression);
            PropertyChangedEventManager.AddListener(propertyChanged, this, propertyName);

            return this;
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                this.RaiseCanExecuteChanged();
                return true;
            }

            return false;
        }

        void IDelegateCommandWrapper.RaiseCanExecuteChanged()
        {
            RaiseCanExecuteChanged();
        }
    }
}
