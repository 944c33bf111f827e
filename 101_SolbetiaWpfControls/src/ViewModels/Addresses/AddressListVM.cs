/*
 * Holds the address rows a view binds to, with an IsIP flag raised as a property change. Add skips
 * null entries and, unlike the action and attribute lists, sets no back-reference on the added
 * row.
 */
using System.Collections.ObjectModel;

namespace Solbetia.WpfControls.ViewModels.Addresses
{
    public class AddressListVM : ViewModelBase
    {
        private ObservableCollection<AddressVM> _content = new ObservableCollection<AddressVM>();
        private bool _isIP;

        public ObservableCollection<AddressVM> ContentList
        {
            get
            {
                return _content;
            }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    RaisePropertyChanged(() => ContentList);
                }
            }
        }

        public void Clear()
        {
            ContentList.Clear();
        }

        public void Add(AddressVM node)
        {
            if (node != null)
            {
                ContentList.Add(node);
            }
        }

        /// <summary>
        /// Raises the change only when the flag flips.
        /// </summary>
        public bool IsIP { get { return _isIP; } set { if (value != _isIP) { _isIP = value; RaisePropertyChanged("IsIP"); } } }
    }
}
