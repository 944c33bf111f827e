/*
 * Holds the grid's rows in an observable collection along with the selected row. Only
 * SelectedEntity raises PropertyChanged here; row changes are reported by the collection's own
 * events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Forms.Common.ViewModel
{
	/// <summary>
	/// Base of the dialogs' view models: the rows the grid shows (Entities) and the selected row.
	/// </summary>
	public abstract class ViewModelBase<T> : INotifyPropertyChanged
	{
		protected ObservableCollection<T> entities = new ObservableCollection<T>();
		private T selectedEntity;

		public event PropertyChangedEventHandler PropertyChanged;

		public ObservableCollection<T> Entities
		{
			get { return entities; }
		}

		public IEnumerable<T> EntitiesCollection
		{
			get { return entities; }
		}

		public T SelectedEntity
		{
			get { return selectedEntity; }
			set
			{
				selectedEntity = value;
				// Raised on every set, even when the same row is set again.
				NotifyPropertyChanged("SelectedEntity");
			}
		}

		public void AddEntity(T entity)
		{
			entities.Add(entity);
		}

		public void AddEntityCollection(IEnumerable<T> collection)
		{
			// AddRange adds one item at a time, so a bound grid gets a separate Add notification
			// per item.
			entities.AddRange(collection);
		}

		public void Clear()
		{
			entities.Clear();
		}

		public void NotifyPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
