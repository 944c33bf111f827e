/*
 * Tree container that also knows its nesting depth and reports changes to it through
 * INotifyPropertyChanged. The children it generates are TreeListViewItem too, so Level is defined
 * at every depth.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace CcwServices.Views
{
    public class TreeListViewItem : TreeViewItem, INotifyPropertyChanged
    {
        /// <summary>
        /// -1 marks a level that has not been computed yet.
        /// </summary>
        private int _level = -1;
        public int Level
        {
            get
            {
                // Computed on first read and then cached: an item whose owner is another
                // TreeListViewItem gets the parent's Level plus one, anything else gets 0. E.g. a
                // top-level row reads 0, its child 1 and its grandchild 2; a read before the item
                // has an owner caches 0.
                if (this._level == -1)
                {
                    TreeListViewItem parent =
                        ItemsControl.ItemsControlFromItemContainer(this) as TreeListViewItem;
                    this._level = (parent != null) ? parent.Level + 1 : 0;
                }
                return this._level;
            }
            set
            {
                if (this._level != value)
                {
                    this._level = value;
                    this.RaisePropertyChanged(() => this.Level);
                }
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Converts a property expression to a string property name.
        /// </summary>
        /// <typeparam name="T">Generic type.</typeparam>
        /// <param name="e">Property expression.</param>
        /// <returns>Property name as string.</returns>
        public static string GetPropertyName<T>(Expression<Func<T>> e)
        {
            // The body must be a member access such as () => this.Level, which yields "Level"; any
            // other body throws InvalidCastException.
            return ((MemberExpression)e.Body).Member.Name;
        }

        /// <summary>
        /// Raises when a property is changed.
        /// </summary>
        /// <typeparam name="T">Generic type.</typeparam>
        /// <param name="propertyExpression">Property expression.</param>
        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            this.RaisePropertyChanged(GetPropertyName(propertyExpression));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copies the delegate first, so a handler removed on another thread between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

    }
}
