using System.ComponentModel;

namespace Solbetia.WpfControls.Base.CustomControls
{
    /// <summary>
    /// One check box of ElterixMultiSelectComboBox: its title (an ItemsSource key, or "All") and whether it is
    /// checked. The check boxes bind to both, so a change made in code shows at once.
    /// </summary>
    public class Node : INotifyPropertyChanged
    {
        private string _title;
        private bool _isSelected;

        public Node(string title)
        {
            _title = title;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
