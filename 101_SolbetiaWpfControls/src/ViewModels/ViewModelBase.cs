/*
 * Base for the view models: implements INotifyPropertyChanged and lets setters raise it through a
 * lambda such as () => StatusLabel instead of a string.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Solbetia.WpfControls.ViewModels
{
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		protected ViewModelBase()
		{ }
		public event PropertyChangedEventHandler PropertyChanged;

		public static string GetPropertyName<T>(Expression<Func<T>> e)
		{
			// Only a plain member access works here; any other lambda body throws
			// InvalidCastException.
			var member = (MemberExpression)e.Body;
			return member.Member.Name;
		}

		protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
		{
			RaisePropertyChanged(GetPropertyName(propertyExpression));
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
