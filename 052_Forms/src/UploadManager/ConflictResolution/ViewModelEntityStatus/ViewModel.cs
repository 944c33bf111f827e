/*
 * Backs the conflict-resolution window. The OK and Cancel commands are relayed to events that the
 * window subscribes to. A filter command toggles the shown list between all devices and those
 * whose status is not the CCW-supported text, and SummeryMessageFormat builds the count text.
 */
using CCWMediator;
using Forms.Common;
using Forms.Common.ViewModel;
using Forms.Properties;
using Forms.UploadManager.ConflictResolution.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Forms.UploadManager.ConflictResolution.ViewModelEntityStatus
{
	public class ViewModel : ViewModelBase<EntityStatus>
	{
		private ObservableCollection<EntityStatus> entitiesFilter = new ObservableCollection<EntityStatus>();
		private string summeryMessage;

		public ViewModel()
		{
		}

		
		public event RoutedEventHandler OKButtonCommand;

		public event RoutedEventHandler CancelButtonCommand;

		#region Properties
		
		public string SummeryMessage { get { return summeryMessage; } }

		#endregion

		#region Implementation of ICommand
		private ICommand updater;

		public ICommand UpdateCommand
		{
			get
			{
				if (updater == null)
					updater = new CommandEx(delegate (object t)
					{
						this.UpdateAction();
					});
				return updater;
			}
			set { updater = value; }
		}

		private ICommand canceler;

		public ICommand CancelCommand
		{
			get
			{
				if (canceler == null)
					canceler = new CommandEx(delegate (object t)
					{
						this.CancelAction();
					});
				return canceler;
			}
			set { canceler = value; }
		}

		private ICommand filterEntities;
		public ICommand FilterEntitiesCommand
		{
			get
			{
				if (filterEntities == null)
					filterEntities = new CommandEx(delegate (object t)
					{
						this.FilterEntitiesAction();
					});
				return filterEntities;
			}
			set { filterEntities = value; }
		}
		#endregion

		#region Action

		public void UpdateAction()
		{
			// The event is raised without a null check, so a handler must be attached to
			// OKButtonCommand before UpdateCommand runs. The same holds for CancelButtonCommand.
			this.OKButtonCommand(this, new RoutedEventArgs());
		}

		public void CancelAction()
		{
			this.CancelButtonCommand(this, new RoutedEventArgs());
		}

		public void FilterEntitiesAction() 
		{
			// The filtered list is built only once, from the entities present at the first call
			// and compared against the CCW setting text. Later calls only swap the two
			// collections, so each call toggles between the full and filtered views.
			if(entitiesFilter.Count == 0)
			{
				this.entitiesFilter.AddRange(entities.Where(t => t.UploadStatus != Settings.Default.UploadEntityState_CCW));
			}

			
			// Swapping the field references points the inherited entities field at whichever list
			// should be shown, and the Entities notification makes bindings re-read it.
			this.Swap<ObservableCollection<EntityStatus>>(ref entities, ref entitiesFilter);
			this.NotifyPropertyChanged("Entities");

		}
		#endregion

		#region Public Function

		public void SummeryMessageFormat()
		{
			// Counts over whichever list entities currently holds, which may be the filtered one.
			// For 10 devices with 3 in the CCW state, the text reads "7 of 10 Devices cannot be
			// uploaded to CCW".
			int numberOfValidItems = this.entities.Where(t => t.UploadEntity != UploadEntityState.CCW).Count();
			this.summeryMessage = string.Format("{0} of {1} Devices cannot be uploaded to CCW", numberOfValidItems, this.entities.Count);
			this.NotifyPropertyChanged("SummeryMessage");
		}
		#endregion

		#region Private Function

		private void Swap<T>(ref T o1, ref T o2)
		{
			var temp = o1;
			o1 = o2;
			o2 = temp;
		}
		#endregion
	}
}
