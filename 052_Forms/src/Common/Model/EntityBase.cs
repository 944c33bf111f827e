using System.ComponentModel;

namespace Forms.Common.Model
{
	/// <summary>
	/// Base of the dialogs' row objects: raises PropertyChanged for the grid bindings.
	/// </summary>
	public abstract class EntityBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public void NotifyPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
