/*
 * Keeps a bindable list of protocol entries, each with a name, a port count and a check state
 * fixed to true.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
namespace Solbetia.WpfControls.ViewModels.Protocols
{
    public class ProtocolListVM : ViewModelBase
    {
        public ObservableCollection<ProtocolVM> ContentList
        {
            get { return _content; }

            set
            {
                if (_content != value)
                {
                    _content = value;
                    // The notification fires only when a different collection instance is
                    // assigned; changes to items are reported by the ObservableCollection itself.
                    RaisePropertyChanged(() => ContentList);
                }
            }
        }

        public void Clear()
        {
            ContentList.Clear();
        }

        public void Add(ProtocolVM node)
        {
            // Null nodes are skipped without any error.
            if (node != null)
            {
                ContentList.Add(node);
            }
        }

        /// <summary>
        /// Initialized here so Clear and Add work before ContentList is ever assigned.
        /// </summary>
        ObservableCollection<ProtocolVM> _content = new ObservableCollection<ProtocolVM>();
    }

    public class ProtocolVM : ViewModelBase
    {
        public string ProtocolName { get; set; }
        public Int32 PortsNumber { get; set; }

        /// <summary>
        /// All protocols are allowed. Therefore, no (copy) operations should be blocked.
        /// </summary>
        public bool IsChecked
        {
            get { return true; }
        }

    }
}
