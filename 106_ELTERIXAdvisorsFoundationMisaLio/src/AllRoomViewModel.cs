/*
 * Keeps a fixed, in-memory list of four sample rooms and a one-item selection for binding, while
 * BaseViewModel supplies the change notification used by both view models. SelectedRoom and
 * SelectedRooms read the same collection. Setting SelectedRoom replaces that collection's contents
 * with the single value and notifies both property names, so bindings to either one refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public class AllRoomViewModel : BaseViewModel
    {
        private ObservableCollection<RoomViewModel> _allRooms;
        private ObservableCollection<RoomViewModel> _selectedRooms;

        /// <summary>
        /// Static, so every instance hands out this same list from AvailableRoomTemplates, and a
        /// change made through the returned IList is seen by all instances. The sample rooms below
        /// use these names as their template names.
        /// </summary>
        private static List<string> _roomTemplateList = new List<string> { "a", "b", "c" };

        public ObservableCollection<RoomViewModel> AllRooms
        {
            get { return _allRooms; }
        }

        public RoomViewModel SelectedRoom
        {
            // Returns null when nothing has been selected yet.
            get { return _selectedRooms.FirstOrDefault(); }
            set
            {
                _selectedRooms.Clear();
                // A null value is added as well, so SelectedRooms then holds one null entry while
                // SelectedRoom returns null.
                _selectedRooms.Add(value);

                RaisePropertyChanged("SelectedRoom");
                RaisePropertyChanged("SelectedRooms");
            }
        }

        public IList<string> AvailableRoomTemplates
        {
            get { return _roomTemplateList; }
        }

        public IList<RoomViewModel> SelectedRooms
        {
            get { return _selectedRooms; }
        }

        public AllRoomViewModel()
        {
            // Created before anything else, because the SelectedRoom getter and setter both
            // dereference it.
            _selectedRooms = new ObservableCollection<RoomViewModel>();
            _allRooms = new ObservableCollection<RoomViewModel>();
            RoomViewModel firstRoom = new RoomViewModel("Site 1", "Alex",false, "Room1", "a");
            RoomViewModel secondRoom = new RoomViewModel("Site 2", "Drew", false, "Room2", "b");
            RoomViewModel thirdRoom = new RoomViewModel("Site 3", "Casey", true, "Room3", "a");
            RoomViewModel fourthRoom = new RoomViewModel("Site 4", "Ellis", false, "Room4", "c");
            _allRooms.Add(firstRoom);
            _allRooms.Add(secondRoom);
            _allRooms.Add(thirdRoom);
            _allRooms.Add(fourthRoom);
        }
    }

    [global::System.Serializable]
    public class BaseViewModel : global::System.ComponentModel.INotifyPropertyChanged
    {

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Raises only when at least one handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
