/*
 * Base class for the options view models. It implements INotifyPropertyChanged with raise helpers
 * that take either a name or a lambda, and it carries an event aggregator that is assigned from
 * outside.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.Events;

namespace Solbetia.Configuration.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        
        #region Fields
        private IEventAggregator _eventAggregator;
        #endregion
        protected ViewModelBase()
        {
        }

        #region INotify implementation

        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> e)
        {
            // Only a lambda whose body is a member access, such as () => Name, works here; any
            // other body fails this cast.
            var member = (MemberExpression)e.Body;
            return member.Member.Name;
        }

        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(GetPropertyName(propertyExpression));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed after the null check
            // cannot make the call fail.
            var eh = this.PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }

        }
        #endregion
        /// <summary>
        /// Stays null until something assigns it.
        /// </summary>
        internal IEventAggregator OptionsEventAggregator { get => _eventAggregator; set => _eventAggregator = value; }
    }
}
