/*
 * Holds the bindable data for one room. Each property setter stores the value and raises
 * PropertyChanged with its own name, except SelectedService and AllServices, which raise nothing.
 * The five-argument constructor fills the properties through those setters and gives each room its
 * own new collection holding the same three service names.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public class RoomViewModel : BaseViewModel
    {
        private string _name;
        private string _siteName;
        private bool? _head;
        private string _roomList;
        private string _roomTemplateName;
        private List<object> _selectedService;
        private ObservableCollection<string> _allServices;

        public string SiteName
        {
            get { return _siteName; }
            set { _siteName = value; RaisePropertyChanged("SiteName"); }
        }

        /// <summary>
        /// Auto-property. Assigning it raises no change notification.
        /// </summary>
        public List<object> SelectedService { get; set; }
        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        public bool? Headquarters
        {
            get { return _head; }
            set { _head = value; RaisePropertyChanged("Headquarters"); }
        }

        public string RoomList
        {
            get { return _roomList; }
            set { _roomList = value; RaisePropertyChanged("RoomList"); }
        }

        public string RoomTemplateName
        {
            get { return _roomTemplateName; }
            set { _roomTemplateName = value; RaisePropertyChanged("RoomTemplateName"); }
        }

        public ObservableCollection<string> AllServices
        {
            get { return _allServices; }
            // Replacing the collection raises no notification, so existing bindings keep showing
            // the old one.
            set { _allServices = value; }
        }

        public RoomViewModel(string siteName, string name, bool head, string roomList, string roomTemaplte)
        {
            Name = name;
            SiteName = siteName;
            // The bool argument converts to bool?, so rooms built here never have a null
            // Headquarters.
            Headquarters = head;
            RoomList = roomList;
            RoomTemplateName = roomTemaplte;

            AllServices = new ObservableCollection<string>(new List<string> { "Alex", "Blake", "Casey" });
        }

        /// <summary>
        /// Leaves every field null, including AllServices and Headquarters.
        /// </summary>
        public RoomViewModel()
        {

        }

    }
}
