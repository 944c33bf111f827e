/*
 * Base for view models that raise property-change notifications, with a process-wide design-mode
 * flag set through InitClassInfo and read by derived classes.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace NDEngine.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        private static bool _isInDesignMode;

        public static void InitClassInfo(bool isInDesignMode)
        {
            _isInDesignMode = isInDesignMode;
        }

        public static bool IsInDesignMode
        {
            get { return _isInDesignMode; }
        }

        // Constructor
        protected ViewModelBase()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> e)
        {
            // Expects a lambda whose body is a member access, e.g. () => Name yields "Name"; any
            // other body makes the cast throw InvalidCastException.
            return ((MemberExpression)e.Body).Member.Name;
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Raise the PropertyChanged event
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            if (propertyNames != null) 
                foreach (string propertyName in propertyNames)                
                    RaisePropertyChanged(propertyName);                
        }
    }
}
