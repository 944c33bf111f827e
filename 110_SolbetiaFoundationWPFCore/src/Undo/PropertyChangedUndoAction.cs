using System;
using System.Reflection;

namespace Solbetia.Foundation.WPF.Core
{
    /// <summary>
    /// Undoes a property change by setting the property back to its old value (and redoes it by setting the
    /// new one), through the property's own setter so change notification runs as usual. A target that
    /// implements IUndoNotification is told before and after.
    /// </summary>
    public class PropertyChangedUndoAction<T> : IUndoAction
    {
        private readonly object _target;
        private readonly string _propertyName;
        private readonly T _oldValue;
        private readonly T _newValue;

        public PropertyChangedUndoAction(object target, string propertyName, T oldValue, T newValue)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }
            _target = target;
            _propertyName = propertyName;
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public void Undo()
        {
            var notification = _target as IUndoNotification;
            if (notification != null) notification.OnUndoStarting();
            SetValue(_oldValue);
            if (notification != null) notification.OnUndoCompleted();
        }

        public void Redo()
        {
            var notification = _target as IUndoNotification;
            if (notification != null) notification.OnRedoStarting();
            SetValue(_newValue);
            if (notification != null) notification.OnRedoCompleted();
        }

        private void SetValue(T value)
        {
            PropertyInfo property = _target.GetType().GetProperty(_propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            MethodInfo setter = property == null ? null : property.GetSetMethod(true);
            if (setter == null)
            {
                throw new InvalidOperationException(string.Format("Property {0} of {1} cannot be set.", _propertyName, _target.GetType().Name));
            }
            setter.Invoke(_target, new object[] { value });
        }
    }
}
